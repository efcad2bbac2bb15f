/*
 * Implements the device overrides of ATCBase as text command exchanges. Each setter formats its
 * arguments into a command string and returns the bool from commandWithResult. Each getter passes
 * a query to commandWithResponse and parses the first reply string. Most replies go through
 * paraseResponse, are split on commas and are read field by field with iAnalyzer and GetUnitByID,
 * often through the private helpers at the top. Replies to "SysRunTmp.Read?" and
 * "HealthySystem.Read?" are base64 text decoded into a CDatagram, whose Block is read at fixed
 * byte offsets inside lambdas given to AnalyzeReturnValue. The SOC methods share one flag:
 * BaseisOldSOC stores it, and getSOCState and setPutSOC read it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;
using Selbera.Comm.Core;
using Selbera.Json;
using Selbera.IO.USB;
using Selbera.Comm.Devices.Device.SCPI;
using Selbera.Comm.Core.ModbusRTU;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.ATC;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Comm.Model.ATC;
using Selbera.Comm.Devices.Device.SCPI.ATC;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Commander.CPPI;
using Selbera.Comm.Data.Common.Meausre;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Selbera.Domain.Thermology;
using Selbera.Domain.DataProcessing;
using Selbera.Comm.Core.SPC6010;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 恒温槽设备
    /// </summary>
    [Serializable()]
    public class ATCBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable,
        ISerialNumberModifiable, IDevTypeModifiable,
        IKeyboardLockable, ISystemDateTimeModifiable
    {

        #region private function for read setting gru
        /// <summary>
        /// Reads only returnValue[0] and needs at least four comma fields, in the order unit id,
        /// value, unit id, value; any later field is ignored. Both unit ids must resolve through
        /// GetUnitByID and both numbers must parse through ICStringToDouble, or the whole pair is
        /// rejected. For a reply "a,1.5,b,2", where a and b are known unit ids, the result is (1.5
        /// in a, 2 in b). The text is split as received, and this helper does not call
        /// paraseResponse.
        /// </summary>
        private bool getRefSensorFact(string[] returnValue, out Tuple<PhysicalData, PhysicalData> result)
        {
            string[] arr = returnValue[0].Split(',');
            if (arr.Length >= 4)
            {
                Unit unit;
                double pos;
                Unit unit1;
                double v;
                if (GetUnitByID(arr[0], out unit) && GetUnitByID(arr[2], out unit1) &&
                    iAnalyzer.ICStringToDouble(arr[1], out pos) && iAnalyzer.ICStringToDouble(arr[3], out v))
                {
                    PhysicalData data = new PhysicalData();
                    PhysicalData data1 = new PhysicalData();
                    data.Unit = unit;
                    data.Value = pos;
                    data1.Unit = unit1;
                    data1.Value = v;
                    result = new Tuple<PhysicalData, PhysicalData>(data, data1);
                    return true;
                }
            }
            // Even on failure the out value is a pair of fresh PhysicalData objects, so a caller
            // may read Item1 and Item2 without a null check.
            result = new Tuple<PhysicalData, PhysicalData>(new PhysicalData(), new PhysicalData());
            return false;
        }

        /// <summary>
        /// Fills an RTDChannelInfo from returnValue[0], laid out as type name, unit id, lower bound
        /// and upper bound, then an optional sensor name and wire word. It returns true for any
        /// reply with at least four fields, even when the type or the range block fails to parse;
        /// those members then keep their RTDChannelInfo defaults. With fewer than four fields,
        /// channel stays null and the result is false.
        /// </summary>
        private bool getExtInputChosen(string[] returnValue, out RTDChannelInfo channel)
        {
            channel = null;
            string[] arr = returnValue[0].Split(',');
            if (arr.Length >= 4)
            {
                Unit unit = Unit.unknown;
                RTDChannelInfo rtdChannel = new RTDChannelInfo();
                // channel is set to the new object before it is filled, so every member written
                // below is visible through the out parameter.
                channel = rtdChannel;
                ElectricityItemType typeData;
                // Enum.TryParse matches member names case-sensitively and also accepts numeric
                // text, so a first field of "2" selects the member whose value is 2.
                if (Enum.TryParse<ElectricityItemType>(arr[0], out typeData))
                {
                    rtdChannel.Type = typeData;
                }

                double pos;
                double v;
                // The bounds and the unit are written together only when all three fields parse,
                // so a new range never arrives with a stale unit. Otherwise MeausreLowerValue,
                // MeausreUpperValue and Unit keep their defaults.
                if (GetUnitByID(arr[1], out unit) && iAnalyzer.ICStringToDouble(arr[2], out pos) && iAnalyzer.ICStringToDouble(arr[3], out v))
                {
                    rtdChannel.MeausreLowerValue = pos;
                    rtdChannel.MeausreUpperValue = v;
                    rtdChannel.Unit = unit;
                }
                // arr[4] is read only when the reply holds a fifth field.
                if (arr.Length > 4)
                {
                    rtdChannel.SensorName = arr[4];
                }

                List<string> enumList = new List<string>() { "two", "three", "four" };
                // Wire types are matched from arr[5], when the reply holds it, by name: "two" maps to
                // 2, "three" to 3 and "four" to 4. Any other value leaves WireType unchanged.
                int intIndex = arr.Length > 5 ? enumList.IndexOf(arr[5].ToLower()) : -1;
                if (intIndex >= 0)
                {
                    rtdChannel.WireType = intIndex + 2;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Expects returnValue[0] as min, max, unit id; for example "10,90,u" becomes
        /// TemperatureRange(10, 90, u) when u resolves. The unit is checked before the numbers,
        /// nothing checks that min is below max, and fields after the third are ignored.
        /// </summary>
        private bool getSetRange(string[] returnValue, out TemperatureRange range)
        {
            string[] arr = returnValue[0].Split(',');
            if (arr.Length >= 3)
            {
                Unit unit = TemperatureUnit.unknown;
                if (GetUnitByID(arr[2], out unit))
                {
                    double pos;
                    double v;
                    if (iAnalyzer.ICStringToDouble(arr[0], out pos) && iAnalyzer.ICStringToDouble(arr[1], out v))
                    {
                        range = new TemperatureRange(pos, v, unit);
                        return true;
                    }
                }
            }
            // On failure the out value is a default TemperatureRange, never a partly filled one.
            range = new TemperatureRange();
            return false;
        }

        /// <summary>
        /// Parses returnValue[0] as method, unit id, air-valve flag. options stays null when there
        /// are fewer than three fields. When the unit does not resolve, options is a fresh,
        /// unfilled object and the result is false. If only the method fails to parse, the result
        /// is still true and ControlMethod keeps its default, so only Unit and AirValueState are
        /// guaranteed to come from the reply.
        /// </summary>
        private bool getSetOptions(string[] returnValue, out ControllingTemperatureSettings options)
        {
            options = null;
            string[] arr = returnValue[0].Split(',');
            if (arr.Length >= 3)
            {
                Unit unit = TemperatureUnit.unknown;
                options = new ControllingTemperatureSettings();
                if (GetUnitByID(arr[1], out unit))
                {
                    options.Unit = unit;
                    ControllingTemperatureMethod method;
                    // The control method is taken from arr[0], the unit from arr[1] and the
                    // air-valve flag from arr[2], which is true only for "1".
                    if (Enum.TryParse<ControllingTemperatureMethod>(arr[0], out method))
                    {
                        options.ControlMethod = method;
                    }
                    options.AirValueState = arr[2].Equals("1");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts the whole first reply with CSTVersionToiVersion and accepts it when isATC
        /// approves its Prefix or the Prefix starts with "T01". result is assigned on both paths;
        /// getSystemVersion discards it when this returns false.
        /// </summary>
        private bool getVersion(string[] returnValue, out iVersion result)
        {
            result = iAnalyzer.CSTVersionToiVersion(returnValue[0]);
            if (isATC(result.Prefix) || result.Prefix.StartsWith("T01"))
                return true;
            return false;
        }

        /// <summary>
        /// Follows the same layout and rules as getSetRange (min, max, unit id, with the unit
        /// checked first) and gives a default TemperatureRange on any failure. It serves the reply
        /// to DevProtocol.Range?.
        /// </summary>
        private bool getDevProtocolRange(string[] returnValue, out TemperatureRange range)
        {
            string[] arr = returnValue[0].Split(',');
            if (arr.Length >= 3)
            {
                Unit unit = TemperatureUnit.unknown;
                if (GetUnitByID(arr[2], out unit))
                {
                    double pos;
                    double v;
                    if (iAnalyzer.ICStringToDouble(arr[0], out pos) && iAnalyzer.ICStringToDouble(arr[1], out v))
                    {
                        range = new TemperatureRange(pos, v, unit);
                        return true;
                    }
                }
            }
            range = new TemperatureRange();
            return false;

        }

        /// <summary>
        /// Needs at least two fields, value then unit id; "85,u" with a resolvable u gives
        /// Temperature(85, u). A unit failure and a number failure both give a default Temperature
        /// and false.
        /// </summary>
        private bool getOverTempSetting(string[] returnValue, out Temperature range)
        {
            string[] arr = returnValue[0].Split(',');
            if (arr.Length > 1)
            {
                Unit unit = TemperatureUnit.unknown;
                if (GetUnitByID(arr[1], out unit))
                {
                    double pos;
                    if (iAnalyzer.ICStringToDouble(arr[0], out pos))
                    {
                        range = new Temperature(pos, unit);
                        return true;
                    }
                }
            }
            range = new Temperature();
            return false;

        }

        #endregion

        #region protected function for system set/inquiry command


        /// <summary>
        /// 设置/读取 负载系数 :安全模式的反应速度和灵敏度设置 自用
        /// </summary>
        /// <param name="attenuation">归一化的值，如0.4。</param>
        /// <param name="attenuationSlope">If OC Fail </param> 
        /// <returns>是否成功</returns>
        protected override bool setHWAttenuationCoefficient(double attenuation, double attenuationSlope)
        {
            // Both values are written with two decimals through m_nfi, so 0.4 and 1 go out as 0.40
            // and 1.00 with m_nfi's decimal separator, and 0.456 is rounded to 0.46. The result is
            // exactly what commandWithResult reports.
            return commandWithResult(string.Format("HWAttenuationCoe.Set:{0},{1}", attenuation.ToString("F2", m_nfi), attenuationSlope.ToString("F2", m_nfi)));
            
        }
        /// <summary>
        /// 读取 负载系数 :安全模式的反应速度和灵敏度设置 自用
        /// </summary>
        /// <returns>当前状态</returns>
        protected override bool getHWAttenuationCoefficient(out double AttenuationValue, out double AttenuationSlope)
        {
            // These 1.0 presets are what the caller sees when the query fails or the reply has no
            // comma.
            AttenuationSlope = 1.0; AttenuationValue = 1.0;
            string[] response = { "" };
            bool res = commandWithResponse("HWAttenuationCoe.Read?", out response);
            string str;
            // The comma test runs on the raw reply before paraseResponse, so a reply with one
            // field is rejected here even when its number is valid.
            if (!res || response == null || response.Length == 0 || !response[0].Contains(','))
            {
                return false;
            }
            str = paraseResponse(response[0]);
            if (string.IsNullOrEmpty(str))
            {
                // An empty parsed reply is treated as the default pair: "1.0,1.0" parses to 1.0
                // and 1.0, and the method returns true.
                str = "1.0,1.0";
            }
            // Both TryParse calls run, because &= does not short-circuit. Each one writes 0 into
            // its output when its field fails, and res is true only if both succeed.
            res = double.TryParse(str.Split(',')[0], out AttenuationValue);
            res &= double.TryParse(str.Split(',')[1], out AttenuationSlope);
            return res;
        }



        protected override bool setNumericalControlThreshold(double threshold)
        {
            // The threshold is sent with three decimals through m_nfi, so 0.0456 goes out as
            // 0.046.
            return commandWithResult("NumericalControlThreshold.Set:" + threshold.ToString("F3", m_nfi));
        }

        /// <summary>
        /// 读取 数值控制阈值 :数值控制阈值 自用
        /// </summary>
        /// <returns>当前状态</returns>
        protected override bool getNumericalControlThreshold(out double threshold)
        {
            // Parsed like getHWAttenuationCoefficient. The raw reply must contain a comma, an
            // empty parsed reply falls back to "0.0" and returns true with threshold 0, and only
            // the first comma field is used, so "0.25,x" yields 0.25.
            threshold = 0.0;
            string[] response = { "" };
            bool res = commandWithResponse("NumericalControlThreshold.Read?", out response);
            string str;
            if (!res || response == null || response.Length == 0 || !response[0].Contains(','))
            {
                return false;
            }
            str = paraseResponse(response[0]);
            if (string.IsNullOrEmpty(str))
            {
                str = "0.0";
            }
            res = double.TryParse(str.Split(',')[0], out threshold);
            return res;
        }

        #endregion

        #region protected function for 检定功能
        /// <summary>
        /// 询问检定界面所需要的数据
        /// </summary>
        /// <param name="checkerData">检定界面所需要的数据</param>
        /// <returns>TRUE:成功; FALSE:失败</returns>
        protected override bool getCalibrationInterfaceData(out CalibrationInterfaceData checkerData)
        {
            // Needs at least twelve fields after paraseResponse. The value/unit pairs at fields
            // 0-1, 2-3, 4-5, 8-9 and 10-11 go through analyzeValue into the set value, full range,
            // upper limit, Future_Temp and Ice_Temp. Fields 6 and 7 use the other analyzeValue
            // overload with the whole parsed text and the offsets 0 and 2. Each member is assigned
            // only when its own parse succeeds, so a bad pair leaves that member at its default
            // while the method still returns true.
            checkerData = new CalibrationInterfaceData();
            string[] response = { "" };
            bool res = commandWithResponse("Metrology.View.Data.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }

            // The parsed text is written back into response[0], so the overload calls for fields 6
            // and 7 see the same text that was split here.
            response[0] = paraseResponse(response[0]);
            string[] strValue = response[0].Split(',');

            if (strValue.Length >= 12)
            {
                // 解析发送到仪器的设定值
                PhysicalData data;
                if (analyzeValue(strValue[0], strValue[1], out data))
                {
                    checkerData.Instrument_set = new PhysicalData();
                    checkerData.Instrument_set = data;
                }
                //解析发送到仪器的设定值满度值
                if (analyzeValue(strValue[2], strValue[3], out data))
                {
                    checkerData.Instrument_set_Full_Range = new PhysicalData();
                    checkerData.Instrument_set_Full_Range = data;
                }

                //解析发送到仪器的设定值测量上限
                if (analyzeValue(strValue[4], strValue[5], out data))
                {
                    checkerData.Instrument_set_upper_limit = new PhysicalData();
                    checkerData.Instrument_set_upper_limit = data;
                }

                //解析OC测量值
                PhysicalData[] DataList;
                // Only DataList[0] is kept from the returned array, both for OC here and for SC
                // below.
                if (analyzeValue(strValue[6], response[0], 0, 2, out DataList))
                {
                    checkerData.OC_measurements_value = DataList[0];
                }

                //解析SC测量值
                if (analyzeValue(strValue[7], response[0], 2, 2, out DataList))
                {
                    checkerData.SC_measurements_value = DataList[0];
                }

                if (analyzeValue(strValue[8], strValue[9], out data))
                {
                    checkerData.Future_Temp = data;
                }


                if (analyzeValue(strValue[10], strValue[11], out data))
                {
                    checkerData.Ice_Temp = data;
                }

                return true;
            }



            return false;
        }

        /// <summary>
        /// 询问温度检定的值
        /// </summary>
        /// <param name="testValue"></param>
        /// <returns></returns>
        protected override bool getTemperatureTestValue(out double testValue)
        {
            // double.TryParse on the parsed reply decides the result; when it fails, testValue
            // becomes 0.
            testValue = 0.0;
            string[] response = { "" };
            bool res = commandWithResponse("TemperatureCheck.MeasureValue?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            return double.TryParse(paraseResponse(response[0]), out testValue);
        }

        /// <summary>
        /// 查询温度检定状态。
        /// </summary>
        /// <param name="state">温度检定状态</param>
        /// <returns>是否成功</returns>
        protected override bool getTemperatureCalibrationState(out TemperatureCalibrationState state)
        {
            state = TemperatureCalibrationState.isNotExist;
            string[] response = { "" };
            bool res = commandWithResponse("Metrology.Temperature.Status?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            // Enum.TryParse accepts a member name, matched case-sensitively, or numeric text. When
            // it fails it overwrites state with the enum's zero value, which replaces the
            // isNotExist preset.
            return Enum.TryParse<TemperatureCalibrationState>(paraseResponse(response[0]), out state);
        }

        /// <summary>
        /// 读取温度检定数据
        /// </summary>
        /// <param name="option">检定数据</param>
        /// <returns>是否成功</returns>
        protected override bool getTemperatureCalibrationData(out TemperatureCalibrationData option)
        {
            // Expects five numeric fields in order: controller value, full value, upper limit,
            // test value, standard value. Each is parsed with ICStringToDouble and stored before
            // the next one is tried, so a bad field returns false with the earlier members of
            // option already filled.
            option = new TemperatureCalibrationData();
            string[] response = { "" };
            bool res = commandWithResponse("Metrology.Temperature.Point?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            response[0] = paraseResponse(response[0]);
            string[] resparray = response[0].Split(',');
            double value;
            if (resparray.Length >= 5)
            {
                if (!iAnalyzer.ICStringToDouble(resparray[0], out value))// 获取参考值
                {
                    return false;
                }
                option.ControllerValue = value;
                if (!iAnalyzer.ICStringToDouble(resparray[1], out value))
                {
                    return false;
                }
                option.ControllerFullValue = value;

                if (!iAnalyzer.ICStringToDouble(resparray[2], out value))
                {
                    return false;
                }
                option.ControllerUpperLimit = value;

                if (!iAnalyzer.ICStringToDouble(resparray[3], out value))
                {
                    return false;
                }
                option.TestValue = value;

                if (!iAnalyzer.ICStringToDouble(resparray[4], out value))
                {
                    return false;
                }
                option.StandardValue = value;
            }
            return true;
        }
        #endregion

        #region protected function for readout/enter menu
        /// <summary>
        /// 设置:基准传感器参数
        /// </summary>
        /// <param name="controlObj">参考传感器的哪一根</param>
        /// <returns>是否成功</returns>
        protected override bool setRefSensorFact(int controlObj, double value, int unitID)
        {
            // The unit id is resolved before anything is sent, so an unknown id returns false
            // without a command. controlObj passes through validateReferSensorFact, and the text
            // has the form ReferenceSensor.SetK:obj,value,unit; sensor 1, value 0.5 and a unit
            // with StringId u give "ReferenceSensor.SetK:1,0.5,u", with the decimal separator
            // taken from m_nfi.
            Unit unit;
            if (!GetUnitById(unitID, out unit))
            {
                return false;
            }
            controlObj = validateReferSensorFact(controlObj);
            return commandWithResult("ReferenceSensor.SetK:"
                + controlObj.ToString("F0") + ","
                + value.ToString("G", m_nfi) + ","
                + unit.StringId);
        }
        /// <summary>
        /// 获取:参考传感器结构参数
        /// </summary>
        /// <param name="controlObj">参考传感器的哪一根</param>
        /// <returns>是否成功</returns>
        protected override bool getRefSensorFact(int controlObj, out PhysicalData shapeParaValue, out PhysicalData shapeParaCoefficient)
        {


            // The object number goes through the same validateReferSensorFact call as the setter,
            // so a read and a write with the same input address the same sensor.
            controlObj = validateReferSensorFact(controlObj);


            shapeParaValue = new PhysicalData();
            shapeParaCoefficient = new PhysicalData();
            string[] response = { "" };
            // The reply goes to the four-field helper without paraseResponse.
            bool res = commandWithResponse("ReferenceSensor.K?: " + controlObj.ToString(), out response);
            if (!res || response == null || response.Length < 1)
            {
                return false;
            }
            Tuple<PhysicalData, PhysicalData> result;
            if (getRefSensorFact(response, out result))
            {
                shapeParaValue = result.Item1;
                shapeParaCoefficient = result.Item2;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设定外传感器输出值
        /// </summary>
        /// <param name="controlObj">哪一处的传感器（有效值：1-2）</param>
        /// <param name="sensorWireSystem">三线制还是四线制（二线制不需要）</param>
        /// <param name="Lvalue">LV</param>
        /// <param name="Hvalue">HV</param>
        /// <param name="unitID">单位</param>
        /// <returns>是否成功</returns>
        protected override bool setExtSetPut(int controlObj, int sensorWireSystem, double Lvalue, double Hvalue, int unitID)
        {
            Unit unit;
            if (!GetUnitById(unitID, out unit))
            {
                return false;
            }

            // Both bounds share one unit id. For sensor 1, wire system 3, bounds 0 and 100 and a
            // unit with StringId u, the text is "Exsensor.Set:1,3;LV,0,u;HV,100,u".
            return commandWithResult("Exsensor.Set:" + controlObj.ToString("F0") + "," + sensorWireSystem.ToString("F0") + ";LV,"
                + Lvalue.ToString("G", m_nfi) + "," + unit.StringId + ";HV," + Hvalue.ToString("G", m_nfi) + "," + unit.StringId);
        }
        /// <summary>
        /// 获取外传感器输出值
        /// </summary>
        /// <param name="controlObj">哪一处的传感器（有效值：1-2）</param>
        /// <param name="wireSystem">三线制还是四线制（二线制不需要）</param>
        /// <param name="lv">LV </param>
        /// <param name="hv">HV</param>
        /// <returns>是否成功</returns>
        protected override bool getExtSetPut(int controlObj, out int wireSystem, out PhysicalData lv, out PhysicalData hv)
        {
            // The preset wire system is 2 for controlObj 1 or less and 4 otherwise. It stays when
            // the query fails or when the first reply field is neither "1" nor "2".
            wireSystem = Convert.ToInt32(controlObj <= 1 ? 2 : 4);

            lv = new PhysicalData();

            hv = new PhysicalData();

            string[] response = { "" };
            // The query ends with a comma after the object number, the same form
            // getSmartSensorState uses.
            bool res = commandWithResponse("Exsensor.Read?:" + controlObj.ToString("F0") + ",", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            response[0] = paraseResponse(response[0]);
            string[] arr = response[0].Split(',');
            // The reply layout is wire system, low value, high value, unit id. When fewer than
            // four fields arrive or the unit does not resolve, lv and hv stay empty and the result
            // is false.
            if (arr.Length >= 4)
            {
                // wireSystem is updated before the values are parsed, so it can change even when
                // the method then returns false.
                if (arr[0] == "1" || arr[0] == "2")
                {
                    wireSystem = Convert.ToInt32(arr[0]);
                }
                double lvD;
                double hvD;
                Unit unit = TemperatureUnit.unknown;
                if (GetUnitByID(arr[3], out unit))
                {
                    if (iAnalyzer.ICStringToDouble(arr[1], out lvD) && iAnalyzer.ICStringToDouble(arr[2], out hvD))
                    {
                        lv = new PhysicalData(lvD, unit);
                        hv = new PhysicalData(hvD, unit);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// 设置:外传感器有无配置
        /// </summary>
        /// <param name="controlObj">哪一处的传感器(有效值：1-2)</param>
        /// <param name="sensorName">PT1000/PT500/PT100/PT25</param>
        /// <param name="sensorWireSystem">传感器线缆制</param>
        /// <param name="LValue">LV</param>
        /// <param name="HValue">HV</param>
        /// <param name="unitID">单位</param>
        /// <returns>是否成功</returns>
        protected override bool setExtInputSetPut(int controlObj, string sensorName, int sensorWireSystem, double LValue, double HValue, int unitID)
        {
            Unit unit;
            if (!GetUnitById(unitID, out unit))
            {
                return false;
            }
            // For sensor 2, name PT100, three wires, range -50 to 150 and a unit with StringId u,
            // the text is "ExternalInput.Set:2,PT100,3;MeasureRange,-50,150,u". sensorName is
            // inserted exactly as given.
            return commandWithResult("ExternalInput.Set:" + controlObj.ToString("F0")
                + "," + sensorName + "," + sensorWireSystem.ToString("F0") +
                ";MeasureRange," + LValue.ToString("G", m_nfi) + "," + HValue.ToString("G", m_nfi) + "," + unit.StringId);
        }


        /// <summary>
        ///保存电压计算参数到内存
        /// </summary>
        /// <param name="toEE">是否从内存转移到EE</param>
        /// <returns>是否成功</returns>
        protected override bool setEETransmission(bool toEE)
        {
            // true sends SAVE:MEM_TO_EF and false sends SAVE:EF_TO_MEM.
            return commandWithResult("SAVE:" + (toEE ? "MEM_TO_EF" : "EF_TO_MEM"));
        }
        /// <summary>
        /// 获取外传感器有无配置
        /// </summary>
        /// <param name="controlObj">哪一处的传感器(有效值：1-2)</param>
        /// <param name="type">PT1000/PT500/PT100/PT25</param>
        /// <param name="row">几线制</param>
        /// <returns>是否成功</returns>
        protected override bool getExtInputChosen(int controlObj, out RTDTypes type, out int row)
        {
            // PT100 and three wires are what the caller gets when the query itself fails.
            type = RTDTypes.PT100;

            ElectricityItemType item;

            row = 3;
            string[] response = { "" };
            // The reply to "ExternalInput.Set?:obj" goes to the channel parser as received,
            // without paraseResponse.
            bool res = commandWithResponse("ExternalInput.Set?:" + controlObj.ToString("F0"), out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            RTDChannelInfo channel;
            if (getExtInputChosen(response, out channel))
            {
                // The type comes from the fifth field, the sensor name, not from the type field at
                // the front. PT1000, PT500 and PT100 map to the RTDTypes of the same name, and any
                // other parsed ElectricityItemType member maps to PT25. A missing or unparseable
                // name gives PT100, because Enum.TryParse returns false for null.
                type = Enum.TryParse<ElectricityItemType>(channel.SensorName, out item) ?
                    (item == ElectricityItemType.PT1000 ? RTDTypes.PT1000 :
                    item == ElectricityItemType.PT500 ? RTDTypes.PT500 :
                    item == ElectricityItemType.PT100 ? RTDTypes.PT100 :
                    RTDTypes.PT25) :
                    RTDTypes.PT100;
                // row is replaced by channel.WireType even when the reply has no wire word, so the
                // preset 3 gives way to whatever RTDChannelInfo starts with. The words "two",
                // "three" and "four" give 2, 3 and 4.
                row = channel.WireType;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置电压补偿值
        /// </summary>
        /// <param name="voltageType">电压数据类型</param>
        /// <param name="compensation">补偿</param>
        /// <returns>是否成功</returns>
        protected override bool setVoltageCalibration(VoltageType voltageType, double compensation, double value, int unitID)
        {
            // An unknown unit id returns false with nothing sent. voltageType.ToString("f") writes
            // the enum member name, so a member named X with compensation 0.1, value 5 and a unit
            // with StringId u gives "EnterParameter.X.Set:0.1,5,u".
            Unit unit;
            if (!GetUnitById(unitID, out unit))
            {
                return false;
            }
            return commandWithResult("EnterParameter." + voltageType.ToString("f")
                + ".Set:" + compensation.ToString("G", m_nfi) + "," + value.ToString("G", m_nfi) + "," + unit.StringId);
        }
        /// <summary>
        /// 获取电压补偿值
        /// </summary>
        /// <param name="voltageType">电压数据类型</param>
        /// <param name="compensation">补偿</param>
        /// <returns>是否成功</returns>
        protected override bool getVoltageCalibration(VoltageType voltageType, out double compensation, out double value, out int unit)
        {
            compensation = 0.0;
            // Until a reply parses, unit reports the Celsius id while compensation and value are
            // 0.
            unit = (int)Selbera.Comm.Data.Common.TemperatureUnit.degreeCelsiusUnitId;
            value = 0;

            string[] response = { "" };
            bool res = commandWithResponse("EnterParameter." + voltageType.ToString("f")
                + ".Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            response[0] = paraseResponse(response[0]);

            string[] tmpValue = response[0].Split(',');
            // Needs compensation, value and unit id, and both numbers must parse before the unit
            // is looked at. A unit that resolves but equals TemperatureUnit.unknown is rejected.
            // The outputs are written only after every check passes.
            if (tmpValue.Length >= 3)
            {
                double tmpValue0;
                double tmpValue1;
                if (iAnalyzer.ICStringToDouble(tmpValue[0], out tmpValue0) && iAnalyzer.ICStringToDouble(tmpValue[1], out tmpValue1))
                {
                    Unit unit2 = TemperatureUnit.unknown;
                    if (GetUnitByID(tmpValue[2], out unit2))
                    {
                        Unit unit3;
                        if ((unit3 = unit2).ID == TemperatureUnit.unknown.ID)
                        {
                            return false;
                        }
                        compensation = tmpValue0;
                        unit = unit3.ID;
                        value = tmpValue1;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 设置高低温时限
        /// </summary>
        /// <param name="type">高低温时限类型</param>
        /// <param name="time">normal:[0,10], 传统的0-10min | delay+para: [0,100] delay状态，单位10s | refer to SE|for submodel which support调试模式:[0,10000]，加热:1-12.5,制冷:2-25</param>
        /// <returns>是否成功</returns>
        protected override bool setFailTime(TemperatureSwitchType type, int time)
        {
            // type.ToString("F") writes the member name and time is written as a whole number, so
            // member X and 5 give "Failtime.Set:X,5".
            return commandWithResult("Failtime.Set:" + type.ToString("F") + "," + time.ToString("F0"));
        }
        /// <summary>
        /// 获取高低温时限
        /// </summary>
        /// <param name="type">高低温时限类型</param>
        /// <param name="time">该时限</param>
        /// <returns>是否成功</returns>
        protected override bool getFailTime(TemperatureSwitchType type, out int time, out TimeSpan span)
        {
            time = 0;
            span = TimeSpan.Zero;

            string[] response = { "" };
            bool res = commandWithResponse("Failtime.Read?:" + type.ToString("F"), out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }

            response[0] = paraseResponse(response[0]);

            if (!iAnalyzer.Timing(response[0], out span))
            {
                for (int i = 0; i < 10; i++)
                {
                    Thread.Sleep(1000);
                    iAnalyzer.Timing(response[0], out span);
                }
            }

            // The result comes only from int.TryParse on the parsed reply. span holds whatever
            // Timing produced, and time is 0 when the text is not a plain integer.
            return int.TryParse(response[0], out time);
        }


        /// <summary>
        /// 设置:过温点设置/SE下为Temperature点设置（使用温标控制需要同时进行控制温标的设置）
        /// </summary>
        /// <param name="value">value:SE 温度点数值；refer to SE 温度点数值传参*100转换为10mV 即为SE上数据</param>
        /// <param name="unitID">unitID:Temperature unit值</param>
        /// <returns>是否成功</returns>
        protected override bool setOverTempSetting(double value, int unitID)
        {
            Unit unit;
            if (!GetUnitById(unitID, out unit))
            {
                return false;
            }
            // Uses the same checks and number format as the other setters: an unknown unit id
            // returns false with nothing sent, and 85 with StringId u sends
            // "OverTempSetting.Set:85,u".
            return commandWithResult("OverTempSetting.Set:" + value.ToString("G", m_nfi) + "," + unit.StringId);
        }
        /// <summary>
        /// 获取:过温点设置/SE下为Temperature点设置
        /// </summary>
        /// <param name="value">value:SE 温度点数值；refer to SE 温度点数值传参*100转换为10mV 即为SE上数据</param>
        /// <param name="unit">unitID:Temperature unit值</param>
        /// <returns>是否成功</returns>
        protected override bool getOverTempSetting(out double value, out int unit)
        {
            value = 0.0;
            unit = TemperatureUnit.unknown.ID;
            string[] response = { "" };
            bool res = commandWithResponse("OverTempSetting.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            Temperature range;
            if (getOverTempSetting(response, out range))
            {
                value = range.Value;
                TemperatureUnit temperatureUnit;
                // The unit must be a TemperatureUnit. Any other resolved unit returns false,
                // although value has already been copied.
                if ((temperatureUnit = (range.Unit as TemperatureUnit)) == null)
                {
                    return false;
                }
                unit = temperatureUnit.ID;
                return true;
            }
            return false;
        }


        /// <summary>
        /// 读取/调试模式设置加热制冷能力百分比
        /// </summary>
        /// <param name="HeatValue">PermillageCooling</param>
        /// <param name="PermillageHeat">PermillageHeat</param>
        /// <returns>是否成功</returns>
        protected override bool getHC2_HC3(out double HeatValue, out double PermillageHeat, out double PermillageCooling)
        {
            // Expects a heat value, then two integer fields. The first is parsed with
            // ICStringToDouble and the second and third with int.TryParse, so "40,600,300" gives
            // 40, 600 and 300, while "40,60.5,300" fails at the second field. Field two goes to
            // PermillageHeat and field three to PermillageCooling, each set before the next parse.
            HeatValue = 0.0;
            PermillageHeat = 0.0;
            PermillageCooling = 0.0;
            string[] response = { "" };
            bool res = commandWithResponse("HC2&HC3.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            response[0] = paraseResponse(response[0]);
            string[] resparray = response[0].Split(',');

            double value;
            int value1;
            if (resparray.Length >= 3)
            {
                if (!iAnalyzer.ICStringToDouble(resparray[0], out value))// 获取参考值
                {
                    return false;
                }
                HeatValue = value;
                if (!int.TryParse(resparray[1], out value1))
                {
                    return false;
                }
                PermillageHeat = value1;

                if (!int.TryParse(resparray[2], out value1))
                {
                    return false;
                }
                PermillageCooling = value1;
            }
            return true;
        }

        #endregion

        #region protected function for readout status - set menu

        /// <summary>
        /// SOC 设置，一次掉电，是否索要SOC信息
        /// </summary>
        /// <param name="start">启动or停止，启动为true，停止为false</param>
        /// <returns>OK or Not </returns>
        protected override bool setStartSOC(bool start)// bool start == true 启动
        {
            // A start request returns true at once with no command, so only a stop request reaches
            // commandWithResult, as "SOC : OFF".
            if (start == true)
                return true;// 默认开机就是这个状态
            return commandWithResult("SOC : " + (start ? "ON" : "OFF"));
        }
        /// <summary>
        /// 读取 SOC 状态
        /// </summary>
        /// <returns>当前状态</returns>
        protected override bool getSOCState(out bool BaseisOldSOC, out Tuple<double[], int[], bool> SOCdata)
        {
            // The BaseisOldSOC output mirrors Get_ISSOC. While that flag is false, no query is
            // made and the method returns true with zero arrays and a false start flag.
            BaseisOldSOC = Get_ISSOC;

            SOCdata = new Tuple<double[], int[], bool>(new double[] { 0, 0, 0, 0 }, new int[] { 0, 0, 0 }, false);

            if (Get_ISSOC == false) return true;// 默认开机是这个状态

            string[] response = { "" };
            bool res = commandWithResponse("SOC.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            response[0] = paraseResponse(response[0]);
            string[] resparray = response[0].Split(',');
            // The reply must have exactly eleven fields: doubles at 0-3, integers at 4-6 and the
            // start flag at 10. Fields 7-9 are not read, and any non-numeric field among 0-6
            // returns false.
            if (resparray.Length != 11)
            {
                return false;
            }

            // DoubleValue has 11 - 4 = 7 slots, but only slots 0-3 are filled, so slots 4-6 reach
            // the caller as 0.
            double[] DoubleValue = new double[resparray.Length - 4];
            int[] IntValue = new int[3];


            string returnValue = "SOCdata:";
            for (int i = 0; i <= 3; i++)
            {
                if (!double.TryParse(resparray[i], out DoubleValue[i]))
                {
                    return false;
                }
                returnValue += DoubleValue[i] + ",";
            }
            for (int i = 0; i <= 2; i++)
            {
                if (!int.TryParse(resparray[i + 4], out IntValue[i]))
                {
                    return false;
                }
                returnValue += Convert.ToString(IntValue[i]) + ",";
            }
            int LastItem = resparray.Count<string>() - 1;
            bool isTru = false;
            // isTru is set when the SOC flag is on and the last field is 1. int.Parse also throws
            // if the last field is not an integer.
            if (int.Parse(resparray[LastItem]) == 1 && Get_ISSOC == true) { isTru = true; }// 默认开机是这个状态,(老机器默认是FLASE
            bool isStart = (Get_ISSOC == false) ? false : isTru;
            if (resparray.Length != 11)
            {
                return false;
            }
            // The tuple is replaced only here, so any false return leaves the zero tuple built at
            // the start.
            SOCdata = new Tuple<double[], int[], bool>(DoubleValue, IntValue, isStart);
            return true;

        }

        /// <summary>
        /// 老机子，SOC 设置，一次掉电
        /// </summary>
        /// <param name="SOCState">启动or停止，启动为true，停止为false</param>
        /// <returns>OK or Not </returns>
        protected override bool BaseisOldSOC(bool SOCState)
        {
            // Stores the flag through Set_ISSOC without talking to the device, and always returns
            // true. setPutSOC reads Set_ISSOC back, so call this first to choose which SocFactor
            // value it writes.
            Set_ISSOC = SOCState;
            return true;
        }

        /// <summary>  
        /// 保存 最终SOC数据  
        /// </summary>
        /// <param name="toEE">save to EE or Not </param>
        /// <returns>OK or Not </returns>
        protected override bool setPutSOC(bool toEE)
        {
            // Writes SocFactor.Set:1 when Set_ISSOC is true and SocFactor.Set:0 otherwise; the
            // result is what commandWithResult reports.
            if (Set_ISSOC == false)
            {
                return commandWithResult("SocFactor.Set:0");
            }
            return commandWithResult("SocFactor.Set:1");
        }

        /// <summary>
        /// 设置/读取传感器位置
        /// </summary>
        /// <param name="controlObj">0-4</param>
        /// <param name="ShapeItem">形状 R or Z</param>
        /// <param name="value">值</param>
        /// <param name="unit">单位</param>
        /// <returns>是否成功</returns>
        protected override bool setSensorLocation(int controlObj, string ShapeItem, double value, int unit)
        {
            // ShapeItem is prefixed with P and the value is written with four decimals, so sensor
            // 2, "R", 0.05 and a unit with StringId u give "MetrologySensor.Set:2,PR,0.0500,u",
            // with the separator taken from m_nfi. An unknown unit id returns false with nothing
            // sent.
            Unit pUnit;
            if (!GetUnitById(unit, out pUnit))
            {
                return false;
            }
            return commandWithResult("MetrologySensor.Set:" + controlObj.ToString("F0")
                + ",P" + ShapeItem + "," + value.ToString("f4", m_nfi) + "," + pUnit.StringId);
        }
        /// <summary>
        /// Asks for one shape item of one sensor. The reply must hold at least three fields: the
        /// value, the unit text and a third field that is not read.
        /// </summary>
        protected override bool getSensorLocation(int controlObj, string ShapeItem, out double value, out int unit)
        {
            value = 0.0;
            unit = 0;
            string[] response = { "" };
            bool res = commandWithResponse("MetrologySensor.Read?:" + controlObj.ToString("F0")
                + ",P" + ShapeItem, out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            response[0] = paraseResponse(response[0]);
            string[] arr = response[0].Split(',');

            double value1;
            int unitId;
            if (arr.Length >= 3)
            {
                if (iAnalyzer.ICStringToDouble(arr[0], out value1))
                {
                    Unit unit2;
                    // Millimetre and centimetre replies are matched in any case and converted to
                    // metres: "25,mm,x" gives 0.025 and "3,CM,x" gives 0.03, both reported with
                    // ShapeUnit.meter. Other unit text goes through GetUnitByID, and a resolved
                    // ShapeUnit.unknown is rejected after value has already been set.
                    if (arr[1].ToLower().Equals("mm"))
                    {
                        value1 = value1 / 1000d;
                        unit2 = ShapeUnit.meter;
                    }
                    else if (arr[1].ToLower().Equals("cm"))
                    {
                        value1 /= 100d;
                        unit2 = ShapeUnit.meter;
                    }
                    else
                    {
                        if (!GetUnitByID(arr[1], out unit2))
                        {
                            return false;
                        }
                    }
                    value = value1;
                    if ((unitId = unit2.ID) == ShapeUnit.unknown.ID)
                    {
                        return false;
                    }
                    unit = unitId;
                    return true;
                }
            }
            return false;
        }


        #endregion

        #region protected function for readout/enter menu data

        /// <summary>
        /// 测量并读取负载系数 自用
        /// </summary>
        /// <param name="time">时长-取值范围[5~20]秒</param>
        /// <param name="AttenuationValue">负载系数</param>
        /// <param name="AttenuationSlope">If OC Fail </param> 
        /// <returns>OK or Not </returns>
        protected override bool getHWAttenuationCoefficientMeasure(double time, out double AttenuationValue, out double AttenuationSlope)
        {
            string[] response = { "" };
            // -1 marks a value that was never read, and 1.0 is the slope preset.
            AttenuationValue = -1.0;
            AttenuationSlope = 1.0;
            // The third argument is a wait of 1000 × (int)time, and the cast truncates, so time
            // 12.7 gives 12000 while 5 and 20 give 5000 and 20000.
            bool res = commandWithResponse("HWAttenuationCoeMeasure.Read?:" + time.ToString("G", m_nfi), out response, 1000 * (int)time);
            if (!res || response == null || response.Length == 0 || !response[0].Contains(','))
            {
                return false;
            }

            string str = paraseResponse(response[0]);

            // Unlike getHWAttenuationCoefficient, an empty parsed reply here is a failure rather
            // than a default pair.
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            // Both double.TryParse calls run; a field that fails to parse leaves its output at 0
            // and makes the result false.
            res = double.TryParse(str.Split(',')[0], out AttenuationValue);
            res &= double.TryParse(str.Split(',')[1], out AttenuationSlope);
            return res;
        }

        /// <summary>
        /// 测量并读取数值控制阈值 自用
        /// </summary>
        /// <param name="threshold">数值控制阈值</param>
        /// <returns>OK or Not </returns>
        protected override bool getNumericalControlThresholdMeasure(out double threshold)
        {
            // Needs a comma in the raw reply, as getNumericalControlThreshold does, but here an
            // empty parsed reply fails instead of becoming 0.
            string[] response = { "" };
            threshold = 0.0;
            bool res = commandWithResponse("NumericalControlThresholdMeasure.Read?", out response);
            if (!res || response == null || response.Length == 0 || !response[0].Contains(','))
            {
                return false;
            }

            string str = paraseResponse(response[0]);

            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            res = double.TryParse(str.Split(',')[0], out threshold);
            return res;
        }


        /// <summary>
        /// 询问补偿值与补偿前的值
        /// </summary>
        /// <param name="meausreVoltage">补偿值</param>
        /// <param name="dataItemType">具体是哪一个</param>
        /// <returns>TRUE:成功; FALSE:失败</returns>
        protected override bool getMEASureData(out MEASureData meausreVoltage, string dataItemType)
        {
            // Five fields are read in order into VoltageCalibration, VoltageOffset,
            // VoltageUncorrect, VoltageOfs and VoltageUnit. Parsing writes straight into
            // meausreVoltage, so a failure leaves the earlier fields set.
            meausreVoltage = new MEASureData();
            string[] response = { "" };
            bool res = commandWithResponse("Vmeasure.Read?:" + dataItemType, out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }

            response[0] = paraseResponse(response[0]);

            string[] strValue = response[0].Split(',');

            if (strValue.Length >= 5)
            {
                // 解析校正值
                if (!iAnalyzer.ICStringToDouble(strValue[0], out meausreVoltage.VoltageCalibration))
                {
                    return false;
                }

                if (!iAnalyzer.ICStringToDouble(strValue[1], out meausreVoltage.VoltageOffset))
                {
                    return false;
                }

                if (!iAnalyzer.ICStringToDouble(strValue[2], out meausreVoltage.VoltageUncorrect))
                {
                    return false;
                }

                if (!iAnalyzer.ICStringToDouble(strValue[3], out meausreVoltage.VoltageOfs))
                {
                    return false;
                }
                else
                {
                    // The offset limits are symmetric around zero and taken from the magnitude of
                    // VoltageOfs, so -0.3 gives max 0.3 and min -0.3.
                    meausreVoltage.VoltageOffsetMax = Math.Abs(meausreVoltage.VoltageOfs);
                    meausreVoltage.VoltageOffsetMin = -Math.Abs(meausreVoltage.VoltageOfs);
                }

                Unit unit;
                // The unit is checked last. If it does not resolve, the numbers stay filled but
                // the result is false.
                if (GetUnitByID(strValue[4], out unit))
                {
                    meausreVoltage.VoltageUnit = unit;
                    return true;
                }
            }
            return false;
        }



        #endregion

        #region protected function for readout/enter menu continuity data
        /// <summary>
        /// 询问参考传感器的电阻数据
        /// </summary>
        /// <param name="curValue">参考传感器的电阻数据</param>
        /// <param name="index">避免最后一条的关系</param>
        /// <returns>TRUE:成功; FALSE:失败</returns>
        protected override bool getSmartCurrentRefSensorState(out double curValue, int index)
        {
            curValue = 0.0;
            string[] response = { "" };
            // index is appended to the query as plain integer text.
            bool res = commandWithResponse("ReferenceSensor.Current.Read?:" + index.ToString(), out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }

            double curValue1;
            if (!iAnalyzer.ICStringToDouble(paraseResponse(response[0]), out curValue, @"\s"))
            {
                for (int i = 0; i < 5; i++)
                {
                    Thread.Sleep(motionDelay);
                    if (iAnalyzer.ICStringToDouble(paraseResponse(response[0]), out curValue1, @"\s"))
                    {
                        curValue = curValue1;
                        break;
                    }
                    else if (i == 4)
                    {
                        return false;
                    }
                }
            }

            return true;

        }

        /// <summary>
        /// 询问补偿值与补偿前的值，通过连续读写机制避免超时
        /// </summary>
        /// <param name="voltageOfs"></param>
        /// <param name="voltageUncorrect"></param>
        /// <param name="Status">电压状态</param>
        /// <param name="dataItemType">具体是哪一个</param>
        /// <returns>TRUE:成功; FALSE:失败</returns>
        protected override bool getMEASureDataContinue(out double voltageOfs, out double voltageUncorrect, out Power24VState Status, string dataItemType)
        {

            // Repeats the Vmeasure.Read? query, as a new command each time, for as long as the
            // parsed reply is "c" in any case. The first other reply ends the loop, and a failed
            // query returns false at once.
            Status = Power24VState.unknown;
            string[] response = { "" };
            voltageOfs = 0.0;
            voltageUncorrect = 0.0;
            double tmpValue;
            bool res, ifcontinue = false;
            string[] strValue;
            do
            {
                ifcontinue = false;
                res = commandWithResponse("Vmeasure.Read?:" + dataItemType, out response);
                if (!res || response == null || response.Length == 0)
                {
                    return false;
                }

                response[0] = paraseResponse(response[0]);

                if (response[0].ToLower().Equals("c"))
                {
                    ifcontinue = true;
                    continue;
                }

                strValue = response[0].Split(',');

                // Reads field 0 as voltageOfs, field 2 as voltageUncorrect and field 3 as an
                // integer status, and skips field 1. The cast accepts any integer, even one that
                // names no Power24VState member.
                if (strValue.Length >= 4)
                {
                    // 解析Status
                    if (iAnalyzer.ICStringToDouble(strValue[0], out tmpValue))
                    {
                        voltageOfs = tmpValue;
                    }
                    else
                    {
                        return false;
                    }

                    if (iAnalyzer.ICStringToDouble(strValue[2], out tmpValue))
                    {
                        voltageUncorrect = tmpValue;
                    }
                    else
                    {
                        return false;
                    }

                    int iValue;
                    if (int.TryParse(strValue[3], out iValue))
                    {
                        Status = (Power24VState)iValue;
                    }
                    else
                    {
                        return false;
                    }
                }

            }
            while (ifcontinue);
            return true;
        }

        /// <summary>
        /// 单点量测
        /// </summary>
        /// <param name="chamberInternal">内腔温度 值</param>
        /// <returns>状态</returns>
        protected override bool getSIMUL(out double? chamberInternal)
        {
            // chamberInternal stays null until a parse succeeds, and the final HasValue test turns
            // any path that leaves it null into false.
            chamberInternal = null;
            string[] response;
            bool res = commandWithResponse("SIMUL.Measure?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }

            double chamberInternal1;
            if (!iAnalyzer.ICStringToDouble(paraseResponse(response[0]), out chamberInternal1, @"\s"))
            {
                for (int i = 0; i < 5; i++)
                {
                    Thread.Sleep(motionDelay);
                    if (iAnalyzer.ICStringToDouble(paraseResponse(response[0]), out chamberInternal1, @"\s"))
                    {
                        chamberInternal = chamberInternal1;
                        break;
                    }
                    else if (i == 4)
                    {
                        return false;
                    }
                }
            }
            else
            {
                chamberInternal = chamberInternal1;
            }

            if (!chamberInternal.HasValue)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region protected function for readout status - compare data
        /// <summary>
        /// 读取实时数据，通过连续读写机制避免超时
        /// </summary>
        /// <returns>设备运行数据</returns>
        protected override bool getRunTimeDataContinue(out DeviceRunData host)
        {

            // Decodes returnValue[0] from base64 into a CDatagram and needs at least 59 bytes in
            // Block. Offset 0 is a single, bytes 4, 5 and 6 are copied as they are, and singles
            // follow every four bytes from 7 to 51. Bytes 55-58 are not read here; other methods
            // in this file read them as a status word.
            host = new DeviceRunData();
            string[] response;

            // Every datagram reader below sends its own SysRunTmp.Read? query and reads a
            // different slice of this same block layout.
            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }

            res = AnalyzeReturnValue<DeviceRunData>(response, out host, (string[] returnValue, out DeviceRunData result) =>
            {
                result = new DeviceRunData();
                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (datagram.Block.Length >= 59)
                {
                    result.TickCounter = DataConverter.ToSingle(datagram.Block, 0);
                    result.GroupInfo = datagram.Block[4];
                    result.ControlMode = datagram.Block[5];
                    result.MeasureConfiguration = datagram.Block[6];
                    result.Tint2 = DataConverter.ToSingle(datagram.Block, 7);
                    result.Tint1 = DataConverter.ToSingle(datagram.Block, 11);
                    result.Drint = DataConverter.ToSingle(datagram.Block, 15);
                    result.Tex = DataConverter.ToSingle(datagram.Block, 19);
                    result.DrExt = DataConverter.ToSingle(datagram.Block, 23);
                    result.Tair = DataConverter.ToSingle(datagram.Block, 27);
                    result.Atmos = DataConverter.ToSingle(datagram.Block, 31);
                    result.OutL = DataConverter.ToSingle(datagram.Block, 35);
                    result.OutH = DataConverter.ToSingle(datagram.Block, 39);
                    result.OutF = DataConverter.ToSingle(datagram.Block, 43);
                    result.AirValveState = DataConverter.ToSingle(datagram.Block, 47);
                    result.FanSpeed = DataConverter.ToSingle(datagram.Block, 51);
                    return true;
                }
                return false;
            });
            return res;

        }
        /// <summary>
        /// 读取输出2的内部设定值
        /// </summary>
        /// <param name="cInt">输出2的内部设定值</param>
        /// <returns>是否成功</returns>
        protected override bool getIntSettingRead(out double cInt)
        {
            cInt = 0.0;

            string[] response;

            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            res = AnalyzeReturnValue<double>(response, out cInt, (string[] returnValue, out double result) =>
            {
                result = 0d;
                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (datagram.Block.Length >= 59)
                {
                    // Offset 43 is the same slot that getRunTimeDataContinue stores in OutF.
                    result = DataConverter.ToSingle(datagram.Block, 43);
                    return true;
                }
                return false;
            });
            return res;
        }
        /// <summary>
        /// 读取输出1的内部设定值
        /// </summary>
        /// <param name="dInt">输出1的内部设定值</param>
        /// <returns>是否成功</returns>
        protected override bool getDIntSettingRead(out double dInt)
        {
            dInt = 0.0;

            string[] response;

            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            res = AnalyzeReturnValue<double>(response, out dInt, (string[] returnValue, out double result) =>
            {
                result = 0d;
                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (datagram.Block.Length >= 59)
                {
                    // Offset 47 is the slot that getRunTimeDataContinue stores in AirValveState.
                    result = DataConverter.ToSingle(datagram.Block, 47);
                    return true;
                }
                return false;
            });
            return res;
        }
        /// <summary>
        /// 空气速度总是启用
        /// </summary>
        /// <param name="masterElectromagneticState">主阀状态</param>
        /// <returns></returns>
        protected override bool getMainValveState(out OpenCloseState masterElectromagneticState)
        {
            masterElectromagneticState = OpenCloseState.unknown;
            string[] response;
            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            bool res1;
            res = AnalyzeReturnValue<bool>(response, out res1, (string[] returnValue, out bool result) =>
             {
                 result = false;
                 CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                 if (datagram.Block.Length >= 59)
                 {
                     // Bytes 55-58 pass through ByteReverse, and each resulting byte becomes
                     // binary text right-padded with zeros to eight characters, giving 32
                     // characters. Convert.ToString drops leading zeros, so character 8, the first
                     // character of the second byte, is '1' exactly when that byte is nonzero:
                     // 0x05 becomes "10100000" and reads open, while 0x00 becomes "00000000" and
                     // reads off.
                     byte[] arr1 = DataConverter.ByteReverse(datagram.Block, 55, 4);
                     string tmpStr = String.Empty;
                     for (int index = 0; index < arr1.Length; index++)
                     {
                         tmpStr += Convert.ToString(arr1[index], 2).PadRight(8, '0');// 返回二进制  
                     }
                     char[] tmpValues = tmpStr.ToCharArray();
                     if (tmpValues[8] == '0')
                         result = false;
                     else
                         result = true;
                     return true;
                 }
                 return false;
             });
            masterElectromagneticState = res1 ? OpenCloseState.open : OpenCloseState.off;
            return res;
        }

        /// <summary>
        /// 读取制冷温度频率 
        /// </summary>
        /// <param name="Hz">制冷温度频率</param>
        /// <returns>状态</returns>
        protected override bool getTriggerFeqSysRunTmp(out double Hz)
        {

            Hz = 0.0;

            string[] response;

            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            res = AnalyzeReturnValue<double>(response, out Hz, (string[] returnValue, out double result) =>
            {
                result = 0d;
                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (datagram.Block.Length >= 59)
                {
                    // Offset 7 is the slot that getRunTimeDataContinue stores in Tint2.
                    result = DataConverter.ToSingle(datagram.Block, 7);
                    return true;
                }
                return false;
            });
            return res;
        }

        /// <summary>
        ///  State指示燈(LED)的切換狀態
        /// </summary>
        /// <param name="isAuto">controlling status</param>
        /// <returns>状态</returns>
        protected override bool getIndicatorSwitchState(out bool isAuto)
        {
            isAuto = false;
            string[] response;
            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            bool res1;
            res = AnalyzeReturnValue<bool>(response, out res1, (string[] returnValue, out bool result) =>
            {
                result = false;
                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (datagram.Block.Length >= 59)
                {
                    byte[] arr1 = DataConverter.ByteReverse(datagram.Block, 55, 4);
                    string tmpStr = String.Empty;
                    for (int index = 0; index < arr1.Length; index++)
                    {
                        tmpStr += Convert.ToString(arr1[index], 2).PadRight(8, '0');// 返回二进制  
                    }
                    char[] tmpValues = tmpStr.ToCharArray();
                    // Character 5 lies in the first byte's text, built as in getMainValveState.
                    // 0x3F becomes "11111100", which has '1' there and gives isAuto false, while
                    // 0x0F becomes "11110000", which gives isAuto true.
                    if (tmpValues[5] == '1')
                        result = false;
                    else
                        result = true;
                    return true;
                }
                return false;
            });
            isAuto = res1;
            return res;
        }

        #endregion

        #region protected function for readout status
        /// <summary>
        /// 查补偿值
        /// </summary>
        /// <param name="pComp">补偿系数P</param>
        /// <param name="iComp">补偿系数I</param>
        /// <returns>是否成功</returns>
        protected override bool getTemperatureCompensation(out double pComp, out double iComp)
        {
            pComp = 0.0; iComp = 0.0;
            string[] response;
            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            res = AnalyzeReturnValue<double>(response, out pComp, (string[] returnValue, out double result) =>
            {
                result = 0d;
                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (datagram.Block.Length >= 75)
                {
                    // pComp is read at offset 15, the Drint slot of getRunTimeDataContinue, and
                    // iComp at offset 59, past the 59-byte layout, which is why both lambdas
                    // require at least 75 bytes.
                    result = DataConverter.ToSingle(datagram.Block, 15);
                    return true;
                }
                return false;
            });

            // The same reply is decoded a second time for iComp, so pComp and iComp come from one
            // query.
            res = AnalyzeReturnValue<double>(response, out iComp, (string[] returnValue, out double result) =>
            {
                result = 0d;
                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (datagram.Block.Length >= 75)
                {
                    result = DataConverter.ToSingle(datagram.Block, 59);
                    return true;
                }
                return false;
            });
            return res;

        }

        /// <summary>
        /// 获得冷却风机速度
        /// </summary>
        /// <param name="speed">冷却风机速度值</param>
        /// <returns>OK or Not</returns>
        protected override bool getFanSpeedValue(out double speed)
        {
            speed = 0.0;
            string[] response;
            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            res = AnalyzeReturnValue<double>(response, out speed, (string[] returnValue, out double result) =>
            {
                result = 0d;
                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (datagram.Block.Length >= 59)
                {
                    // Offset 51 is the slot that getRunTimeDataContinue stores in FanSpeed.
                    result = DataConverter.ToSingle(datagram.Block, 51);
                    return true;
                }
                return false;
            });
            return res;
        }



        #endregion

        #region protected functions for other inquiry command
        /// <summary>
        /// 读取实时数据
        /// </summary>
        /// <param name="host">host数据</param>
        /// <returns>是否成功</returns>
        protected override bool getRunTimeData(out ControllerRunInfo host)
        {
            host = new ControllerRunInfo();
            ControllerRunInfo hostLocal = new ControllerRunInfo();
            string[] response;

            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            res = AnalyzeReturnValue<ControllerRunInfo>(response, out hostLocal, (string[] returnValue, out ControllerRunInfo result) =>
            {
                result = new ControllerRunInfo();

                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                // Needs at least 44 bytes. Byte 4 equal to 1 sets IsCoolingAuto, and byte 5 equal
                // to 2 sets IsRefrigerationLow. GetDoubleValue reads every four bytes from 6 to
                // 42, and byte 4 is also stored whole as HostStatusByte.
                if (datagram.Block.Length >= 44)
                {
                    result.HostRunTime = new HostRunData();
                    result.HostRunTime.IsCoolingAuto = datagram.Block[4] == 0x01;
                    result.HostRunTime.IsRefrigerationLow = datagram.Block[5] == 0x02;
                    result.HostRunTime.Sensor1R = CPPIProtocolItemHelper.GetDoubleValue(datagram.Block, 6);
                    result.HostRunTime.Sensor1Z = CPPIProtocolItemHelper.GetDoubleValue(datagram.Block, 10);
                    result.HostRunTime.Sensor1Val = CPPIProtocolItemHelper.GetDoubleValue(datagram.Block, 14);
                    result.HostRunTime.Sensor2Val = CPPIProtocolItemHelper.GetDoubleValue(datagram.Block, 18);
                    result.HostRunTime.Intake = CPPIProtocolItemHelper.GetDoubleValue(datagram.Block, 22);
                    result.HostRunTime.AirPress = CPPIProtocolItemHelper.GetDoubleValue(datagram.Block, 26);
                    result.HostRunTime.Heater = CPPIProtocolItemHelper.GetDoubleValue(datagram.Block, 30);
                    result.HostRunTime.Evaporate = CPPIProtocolItemHelper.GetDoubleValue(datagram.Block, 34);
                    result.HostRunTime.Coldtrap = CPPIProtocolItemHelper.GetDoubleValue(datagram.Block, 38);
                    result.HostRunTime.Air = CPPIProtocolItemHelper.GetDoubleValue(datagram.Block, 42);
                    result.HostRunTime.HostStatusByte = CPPIProtocolItemHelper.GetByteValue(datagram.Block, 4);
                    return true;
                }
                return false;
            });
            // host is replaced only on success, so a failure returns a fresh empty
            // ControllerRunInfo rather than the local copy.
            if (res)
            {
                host = hostLocal;
            }

            return res;
        }
        /// <summary>
        /// 读取实时数据，通过连续读写机制避免超时
        /// </summary>
        /// <param name="Hz">制冷温度频率</param>
        /// <returns>状态</returns>
        protected override bool getTriggerFeqSysRunTmpContinue(out double Hz)
        {

            Hz = 0.0;

            string[] response;

            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            res = AnalyzeReturnValue<double>(response, out Hz, (string[] returnValue, out double result) =>
            {
                result = 0d;
                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (datagram.Block.Length >= 44)
                {
                    // Reads the single at offset 11, the Tint1 slot of getRunTimeDataContinue, and
                    // like getRunTimeData needs only 44 bytes.
                    result = DataConverter.ToSingle(datagram.Block, 11);
                    return true;
                }
                return false;
            });
            return res;
        }


        /// <summary>
        /// 读取电压有效性
        /// </summary>
        /// <param name="status">24V电压状态</param>
        /// <returns>状态</returns>
        protected override bool get24VVoltageState(out Power24VState status)
        {
            status = Power24VState.unknown;

            string[] response;
            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            res = AnalyzeReturnValue<Power24VState>(response, out status, (string[] returnValue, out Power24VState result) =>
            {
                byte result1;
                result = Power24VState.unknown;
                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                // Needs 60 bytes. From the status-word text built as in getMainValveState, only
                // character 1 is kept, the second character of the first byte's text: 0x03 becomes
                // "11000000" and gives 1, while 0x02 becomes "10000000" and gives 0. That single
                // digit is cast to Power24VState, so the result is always member 0 or 1.
                if (datagram.Block.Length >= 60)
                {
                    byte[] arr1 = DataConverter.ByteReverse(datagram.Block, 55, 4);
                    string tmpStr = String.Empty;
                    for (int index = 0; index < arr1.Length; index++)
                    {
                        tmpStr += Convert.ToString(arr1[index], 2).PadRight(8, '0');// 返回二进制  
                    }
                    char[] tmpValues = tmpStr.ToCharArray();
                    char[] tmpValues1 = { tmpValues[1] };
                    tmpStr = new string(tmpValues1);
                    byte.TryParse(tmpStr, out result1);
                    result = (Power24VState)result1;
                    return true;
                }
                return false;
            });
            return res;
        }


        /// <summary>
        /// 读取过温检测电压
        /// </summary>
        /// <param name="value">过温检测电压</param>
        /// <returns>状态</returns>
        protected override bool getVoltageSysRunTmp(out double value, int DatagramPosition)
        {
            value = 0.0;

            string[] response;
            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {

                return false;
            }
            res = AnalyzeReturnValue<double>(response, out value, (string[] returnValue, out double result) =>
            {
                result = 0d;
                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (datagram.Block.Length >= 44)
                {
                    // The caller chooses DatagramPosition, and the only length check is the
                    // 44-byte minimum, so the offset must leave a full single inside the block.
                    result = DataConverter.ToSingle(datagram.Block, DatagramPosition);
                    return true;
                }
                return false;
            });
            return res;
        }

        /// <summary>
        /// 读取:传感器情况
        /// </summary>
        /// <param name="controlObj">哪个传感器</param>
        /// <param name="returnObj">将传感器的情况进行返回</param>
        /// <returns>是否成功</returns>
        protected override bool getSmartSensorState(int controlObj, out ExternalSensorState returnObj)
        {

            returnObj = new ExternalSensorState();


            string[] response = { "" };
            // controlObj is zero-based here and is sent one higher, so 0 queries
            // "Exsensor.Read?:1,".
            bool res = commandWithResponse("Exsensor.Read?:" + (controlObj + 1).ToString("F0") + ",", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            res = AnalyzeReturnValue<ExternalSensorState>(response, out returnObj,
                (string[] returnValue, out ExternalSensorState result) =>
                {
                    result = new ExternalSensorState();

                    // Splits returnValue[0] as received. Field 0 is the wire state and field 1 the
                    // state value, both converted with Convert, which throws on non-numeric text.
                    // Field 5 sets MeasurementLoop only when it is an integer, so the reply needs
                    // at least six fields.
                    string[] resparray = returnValue[0].Split(',');
                    result.State = Convert.ToDouble(resparray[1]);
                    result.WireState = Convert.ToInt32(resparray[0]);
                    int result_;
                    if (int.TryParse(resparray[5], out result_))
                    {
                        result.MeasurementLoop = result_;
                    }

                    return true;
                });
            return res;
        }

        /// <summary>
        /// 过温检测的状态。
        /// </summary>
        /// <param name="status">状态</param>
        /// <returns>是否成功</returns>
        protected override bool getSmartOverTemperatureState(out OpenCloseState status)
        {
            status = OpenCloseState.unknown;

            string[] response;
            bool res = commandWithResponse("SysRunTmp.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            res = AnalyzeReturnValue<OpenCloseState>(response, out status, (string[] returnValue, out OpenCloseState result) =>
             {
                 result = OpenCloseState.unknown;
                 CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                 if (datagram.Block.Length >= 60)
                 {
                     byte[] arr1 = DataConverter.ByteReverse(datagram.Block, 55, 4);
                     string tmpStr = String.Empty;
                     for (int index = 0; index < arr1.Length; index++)
                     {
                         tmpStr += Convert.ToString(arr1[index], 2).PadRight(8, '0');// 返回二进制  
                     }
                     char[] tmpValues = tmpStr.ToCharArray();
                     // Character 4 lies in the first byte's text: 0x1F becomes "11111000" and
                     // reads on, while 0x08 becomes "10000000" and reads off. Like the 24 V
                     // reader, this needs 60 bytes.
                     if (tmpValues[4] == '1')
                     {
                         result = OpenCloseState.on;
                     }
                     else
                     {
                         result = OpenCloseState.off;
                     }
                     return true;
                 }
                 return false;
             });
            return res;
        }

        /// <summary>
        /// 读取温度状态信息
        /// </summary>
        /// <param name="state">温度状态信息</param>
        /// <returns>是否成功</returns>
        protected override bool getTemperatureControllingState(out ControllingTemperatureState state)
        {
            state = ControllingTemperatureState.unknown;
            string[] response = { "" };
            bool res = commandWithResponse("ControllingState.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }

            // Runs Enum.TryParse on the parsed reply; a failed parse overwrites the unknown preset
            // with the enum's zero value.
            return Enum.TryParse(paraseResponse(response[0]), out state);
        }
        #endregion

        #region protected functions for system set/inquiry command

        /// <summary>
        /// 设置设备是否启动
        /// </summary>
        /// <param name="start">启动or停止，启动为true，停止为false</param>
        /// <param name="closeObj">关闭的组件，外部直接传入0关闭，传入1不关闭外循环</param>
        /// <returns>OK or Not </returns>
        protected override bool setStart(bool start, int closeObj)// bool start == true 启用
        {
            // Sends Start or Stop plus the closeObj number, so stopping with 1 sends
            // "Execution:Stop,closeObj:1".
            return commandWithResult("Execution:" + (start ? "Start" : "Stop") + ",closeObj:" + closeObj);
        }
        /// <summary>
        /// 读取温度控制方式
        /// </summary>
        /// <param name="options">2个参数：温标，针对SE的A和B physicalUnit=true时，为外温，反之为 内温</param>
        /// <returns>OK or Not </returns>
        protected override bool getTempControlOptions(out ControllingTemperatureSettings options)
        {
            options = new ControllingTemperatureSettings();
            string[] response = { "" };
            bool res = commandWithResponse("Control.Set?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            ControllingTemperatureSettings settings;
            // The reply is parsed by getSetOptions, and options is replaced only on success, so a
            // failed parse returns an empty settings object rather than null.
            if (getSetOptions(response, out settings))
            {
                options = settings;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置控制方式
        /// </summary>
        /// <param name="options">2个参数：温标，针对SE的A和B physicalUnit=true时，为外温，反之为 内温</param>
        /// <returns>OK or Not </returns>
        protected override bool setTempControlOptions(ControllingTemperatureSettings options)
        {
            // Writes the three fields in the order getSetOptions reads them: the method as its
            // integer value, the unit StringId and the air valve as 0 or 1. A method with value 2,
            // unit u and an open valve send "Control.Set:2,u,1", and the numeric method text is
            // accepted by Enum.TryParse on the way back.
            return commandWithResult("Control.Set:" + (int)(options.ControlMethod) + "," + options.Unit.StringId + "," + (options.AirValueState == false ? "0" : "1"));
        }

        /// <summary>
        /// 读取设定温度范围
        /// </summary>
        /// <param name="range">设定温度范围</param>
        /// <returns>OK or Not </returns>
        protected override bool getRangeSetting(out TemperatureRange range)
        {
            string[] response = { "" };
            range = new TemperatureRange();
            bool res = commandWithResponse("Rangeset.Set?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }

            TemperatureRange range1;
            // range is replaced only when getSetRange succeeds.
            if (getSetRange(response, out range1))
            {
                range = range1;
                return true;
            }
            return false;
        }

        /// <summary>
        ///  设置设定温度范围
        /// </summary>
        /// <param name="range">设定温度范围</param>
        /// <returns>OK or Not </returns>
        protected override bool setRangeSetting(TemperatureRange range)
        {
            // The bounds are written with m_nfi, like the other setters.
            return commandWithResult("Rangeset.Set:" + range.Min.Value.ToString("G", m_nfi) + "," + range.Max.Value.ToString("G", m_nfi) + "," + range.Unit.StringId);
        }
        /// <summary>
        /// 获取控制数据
        /// </summary>
        /// <param name="tempData">目标范围</param>
        /// <returns>OK or Not </returns>
        protected override bool getTemperatureControllingData(out TemperatureRange tempData)
        {
            // No query is made; every call returns a default range and true.
            tempData = new TemperatureRange();
            return true;
        }

        /// <summary>
        /// SHUTDOWN(设备状态为INIT)状态
        ///（Enter命令后）---------->RUN状态时间
        /// </summary>
        /// <param name="time">分钟</param>
        /// <returns>状态</returns>
        protected override bool getAutoDeviceConnectTime(out TimeSpan time)
        {
            time = new TimeSpan();

            string[] response = { "" };
            bool res = commandWithResponse("ErrorListen.TimeRead?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }

            response[0] = paraseResponse(response[0]);
            // The result is whatever iAnalyzer.Timing reports for the parsed reply.
            return iAnalyzer.Timing(response[0], out time);
        }

        /// <summary>
        /// ERROR(设备状态为ERROR)状态
        ///（ERROR状态后）---------->SHUTDOWN状态
        ///时间
        /// </summary>
        /// <param name="Rtime">分钟</param>
        /// <param name="Etime">分钟</param>
        /// <returns>状态</returns>
        protected override bool getAutoDeviceNoConnectTime(out TimeSpan Rtime, out TimeSpan Etime)
        {
            Rtime = new TimeSpan();
            Etime = new TimeSpan();
            string[] response = { "" };
            // Two queries run in order: Rtime from ErrorListen.Timeset?, then Etime from
            // FailureTime.DelayRead?. A failure in the first stops before the second is sent and
            // leaves Etime at zero.
            bool res = commandWithResponse("ErrorListen.Timeset?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }

            if (!iAnalyzer.Timing(paraseResponse(response[0]), out Rtime))
            {
                return false;
            }

           

            res = commandWithResponse("FailureTime.DelayRead?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }

            if (!iAnalyzer.Timing(paraseResponse(response[0]), out Etime))
            {
                return false;
            }

            return res;
        }

        /// <summary>
        /// 询问设备的版本
        /// </summary>
        /// <param name="version">返回设备的版本</param>
        /// <returns>是否成功</returns>
        protected override bool getSystemVersion(out iVersion version)
        {
            string[] response = { "" };


            bool res = commandWithResponse("SysVersion.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                // Every path returns true. When the query fails or getVersion rejects the prefix,
                // iVersionMadeFromProtocol supplies the version instead.
                iVersionMadeFromProtocol(out version);
                return true;
            }

            iVersion version1;

            if (getVersion(response, out version1))
            {
                version = version1;
                return true;
            }

            iVersionMadeFromProtocol(out version);
            return true;
        }


        /// <summary>
        /// 读取设备是否能连接
        /// </summary>
        /// <param name="vResult">TURE:很好 FALSE:错误</param>
        /// <param name="vUnHealArray">详细显示数据;D01 0x06</param>
        /// <returns>TRUE:很好 FALSE:错误</returns>

        protected override bool getSupplySubModuleState(out bool vResult, out System.Collections.Generic.List<String> vUnHealArray)
        {
            vResult = true;
            vUnHealArray = new System.Collections.Generic.List<string>();



            string[] response = { "" };
            bool res = commandWithResponse("HealthySystem.Read?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }
            // Decodes the HealthySystem.Read? reply from base64, and the block must start with
            // 0x06. Each following byte at index 1-8 is paired by index with a label from "D05" to
            // "D12"; bytes after index 8 add nothing.
            res = AnalyzeReturnValue<System.Collections.Generic.List<String>>(response, out vUnHealArray, (string[] returnValue, out List<string> result) =>
            {
                CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));

                result = new List<string>();

                if (datagram.Block.Length < 1)
                {
                    return false;
                }

                if (datagram.Block[0] != (byte)0x06)
                {
                    return false;
                }

                for (int index = 1; index < datagram.Block.Length; index++)
                {
                    // Each byte becomes binary text right-padded to eight characters, and every
                    // '0' in it adds that byte's label once, so one byte can add the same label
                    // several times: 0x05 becomes "10100000" and adds six entries, while 0xFF adds
                    // none.
                    byte[] arr1 = DataConverter.ByteReverse(datagram.Block, index, 1);
                    string tmpStr = String.Empty;
                    for (int i = 0; i < arr1.Length; i++)
                    {
                        tmpStr += Convert.ToString(arr1[i], 2).PadRight(8, '0');// 返回二进制  
                    }
                    char[] tmpValues = tmpStr.ToCharArray();
                    foreach (char tmpValue in tmpValues)
                    {
                        string str = null;
                        // Block[0] has already been checked to be 0x06, so this switch always
                        // takes its first case.
                        switch (datagram.Block[0])
                        {
                            case (byte)0x06:
                                {
                                    switch (index)
                                    {
                                        case 1: str = "D05"; break;
                                        case 2: str = "D06"; break;
                                        case 3: str = "D07"; break;
                                        case 4: str = "D08"; break;
                                        case 5: str = "D09"; break;
                                        case 6: str = "D10"; break;
                                        case 7: str = "D11"; break;
                                        case 8: str = "D12"; break;
                                        default: break;
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        if (tmpValue == '0' && str != null)
                            result.Add(str);
                    }
                }

                return true;
            });

            if (res)
            {
                if (vUnHealArray == null)
                {
                    vResult = false;
                    return false;
                }

                // vResult is true only when no label was collected; a null list after a successful
                // decode is reported as false.
                vResult = vUnHealArray.Count != 0 ? false : true;

                return true;
            }
            return false;
        }
        #endregion

        #region protected function for logo相关
        /// <summary>
        /// 获取已上传logo图片的信息
        /// </summary>
        /// <param name="info">图片信息</param>
        /// <returns>是否成功</returns>
        protected override bool getUploadedLogoInformation(out List<UploadedStartupLogoProperty> info)
        {
            // info is null rather than an empty list, and the call still returns true, so callers
            // must handle null.
            info = null;
            // 不支持，返回true
            return true;
        }
        #endregion

        #region protected function for 工厂协议

        /// <summary>
        /// 获取取出/放回测试温度
        /// </summary>
        /// <param name="range">测试温度范围</param>
        /// <returns>是否成功</returns>
        protected override bool getDevProtocolRange(out Selbera.Domain.Thermology.TemperatureRange range)
        {
            range = new Selbera.Domain.Thermology.TemperatureRange();
            string[] response = { "" };
            // Reads the DevProtocol.Range? reply through the private helper of the same name, as
            // min, max, unit id.
            bool res = commandWithResponse("DevProtocol.Range?", out response);
            if (!res || response == null || response.Length == 0)
            {
                return false;
            }

            Selbera.Domain.Thermology.TemperatureRange range1;
            if (getDevProtocolRange(response, out range1))
            {
                range = range1;
                return true;
            }
            return false;
        }
        #endregion

        #region AnalyzeReturnValue<T> 通过抄表功能的机制更改返回值
        /// <summary>
        /// 具体的返回值处理,可以返回不同类型
        /// </summary>
        /// <param name="returnValue">抄表readout时的返回值</param>
        /// <param name="parasedReturnValue">parse后的返回值</param>
        /// <returns>TRUE:成功; FALSE:失败</returns>
        public delegate bool AnalyseReturnValueHandler<T>(string[] returnValue, out T parasedReturnValue);
        #endregion
    }
}
