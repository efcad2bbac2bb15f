/*
 * Holds the system-setting, furnace-control, range, calibration and measurement commands of the
 * dual-furnace bath. Each method builds a text order and passes it to CommunicateOrder with a
 * timeout. Setters put an enum name or number into the order and return only whether the exchange
 * succeeded. Getters add a lambda that maps the first reply line to an enum, number or data object
 * and reports whether that mapping worked. The up furnace is addressed as channel CH2 and the down
 * furnace as CH1, and calibration data goes out as one long order built in a fixed field order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Data.Common;
using Dataset = Selbera.Comm.Devices.Dataset;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Domain.Thermology;
using Selbera.Domain;
using Selbera.Comm.Data.ATC;
using Selbera.Domain.Electricity;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 双炉恒温槽
    /// </summary>
    public partial class ATCBase : SCPI_ECHO_BaseDevice
    {

        #region 系统设置

        /// <summary>
        ///设置机器语言
        /// </summary>
        /// <returns></returns>
        /// 
        public bool SetMachineLanguage(MachineLanguages machineLanuguage)
        {
            // The enum name is sent with its underscore turned into a hyphen, such as zh-CN. The
            // getter below matches the hyphenated form zh-CN.
            string order = ":SYST:LANG " + machineLanuguage.ToString().Replace('_', '-') + "\n";
            return this.CommunicateOrder(order, 2000);
        }

        /// <summary>
        /// 查询设置机器语言
        /// </summary>
        /// <param name="machineLanuguage">返回的机器语言</param>
        /// <returns>返回是否成功</returns>
        public bool GetMachineLanguage(out MachineLanguages machineLanuguage)
        {
            string order = ":SYST:LANG?\n";
            MachineLanguages language;
            bool parsed = this.CommunicateOrder(order, 2000, out language,
                (string[] returnValue, out MachineLanguages result) => {
                    // Matching is exact and case-sensitive. Any other reply, including one with
                    // surrounding spaces, gives Unknow and false.
                    if (returnValue[0] == "zh-CN")
                    {
                        result = MachineLanguages.zh_CN;
                        return true;
                    }
                    else if (returnValue[0] == "en-US")
                    {
                        result = MachineLanguages.en_US;
                        return true;
                    }
                    else
                    {
                        result = MachineLanguages.Unknow;
                        return false;
                    }
                }
      );
            machineLanuguage = language;
            return parsed;
        }

        /// <summary>
        /// 切换系统界面显示主题
        /// </summary>
        /// <param name="systemTheme">系统界面显示主题</param>
        /// <returns></returns>
        public bool SwitchingSystemDisplayThemes(SystemThemeModel systemTheme)
        {
            // The theme is sent by enum name. The getter compares the reply with the same names,
            // so renaming a SystemThemeModel member changes both the order sent and the reply
            // accepted.
            string order = ":SYST:THEME " + systemTheme.ToString() + "\n";
            return this.CommunicateOrder(order, 2000); ;
        }

        /// <summary>
        /// 查询系统界面显示主题
        /// </summary>
        /// <param name="systemTheme">返回系统界面显示主题</param>
        /// <returns>返回是否成功</returns>
        public bool GetSystemDisplayThemes(out SystemThemeModel systemTheme)
        {
            string order = ":SYST:THEME?\n";
            return this.CommunicateOrder(order, 2000, out systemTheme,
                (string[] returnValue, out SystemThemeModel result) => {
                    if (returnValue[0] == SystemThemeModel.Dark.ToString())
                    {
                        result = SystemThemeModel.Dark;
                        return true;
                    }
                    else if (returnValue[0] == SystemThemeModel.Light.ToString())
                    {
                        result = SystemThemeModel.Light;
                        return true;
                    }
                    else
                    {
                        result = SystemThemeModel.Unknow;
                        return false;
                    }
                }
        );
        }

        /// <summary>
        /// 设置恒温槽显示通道
        /// </summary>
        /// <param name="openCloseState">是否使用CH1指数进行显示和修正true:CH1指标进行显示和修正false:CH2指标进行显示和修正</param>
        /// <returns></returns>
        public bool SetTemperatureTroughDisplayChannel(OpenCloseState openCloseState)
        {
            // Sends the OpenCloseState member name as text.
            string order = ":SYST:CH1:STATE " + openCloseState.ToString() + "\n";
            return this.CommunicateOrder(order, 2000); ;
        }

        /// <summary>
        /// 查询恒温槽显示通道
        /// </summary>
        /// <param name="openCloseState">返回是否使用CH1指数进行显示和修正true:CH1指标进行显示和修正false:CH2指标进行显示和修正</param>
        /// <returns>返回是否成功</returns>
        public bool GeTemperatureTroughDisplayChannel(out OpenCloseState openCloseState)
        {
            string order = ":SYST:CH1:STATE?\n";
            return this.CommunicateOrder(order, 2000, out openCloseState,
                (string[] returnValue, out OpenCloseState result) => {
                    // The reply is read as a digit: 0 maps to Open, 1 to Close, and anything else
                    // to unknown with false.
                    if (returnValue[0] == "0")
                    {
                        result = OpenCloseState.Open;
                        return true;
                    }
                    else if (returnValue[0] == "1")
                    {
                        result = OpenCloseState.Close;
                        return true;
                    }
                    else
                    {
                        result = OpenCloseState.unknown;
                        return false;
                    }
                }
      );
        }

        #endregion


        #region 上炉温度控制

        /// <summary>
        /// 设置上炉温度恒温控制开关
        /// </summary>
        /// <param name="openCloseState">是否打开上炉温度恒温控制True:打开上炉恒温控制 false:关闭上炉温度恒温控制</param>
        /// <returns>返回是否成功</returns>
        public bool SetUpControllingTemperatureConstantSwitch(OpenCloseState openCloseState)
        {
            // The up-furnace methods address channel CH2; the down-furnace methods below use CH1
            // with the same subcommands.
            string order = ":ITERmal:TEMPerature:CH2:ENABle " + openCloseState.ToString() + "\n";
            return this.CommunicateOrder(order, 2000);
        }


        /// <summary>
        /// 查询上炉温度恒温控制开关
        /// </summary>
        /// <param name="controllingTemperatureState">返回上炉恒温控制状态</param>
        /// <returns>返回是否成功</returns>
        public bool GetUpControllingTemperatureConstantSwitch(out ControllingTemperatureState controllingTemperatureState)
        {
            string order = ":ITERmal:TEMPerature:CH2:ENABle?\n";
            // This query waits 3000 ms rather than the usual 2000.
            return this.CommunicateOrder(order, 3000, out controllingTemperatureState,
                (string[] returnValue, out ControllingTemperatureState result) => {
                    result = ControllingTemperatureState.unknown;
                    // An empty reply skips parsing, keeps unknown and returns false.
                    if (returnValue[0].Length > 0)
                    {
                        // Enum.TryParse is case-sensitive and also accepts numeric text, even a
                        // number with no named member. On failure it resets result to the enum's
                        // default value, which replaces the unknown set above unless unknown is
                        // that default.
                        if (Enum.TryParse(returnValue[0], out result))
                            return true;
                    }
                    return false;
                }
        );
        }

        /// <summary>
        /// 设置上炉控制温度设置
        /// </summary>
        /// <param name="controllingTemperature">上炉温度控制温度值</param>
        /// <param name="temperatureUnit">上炉温度控制温度值</param>
        /// <returns>返回是否成功</returns>
        public bool SetUpControllingTemperatureSetting(double controllingTemperature, TemperatureUnit temperatureUnit)
        {
            // The target is converted to Celsius first, so the order always carries degrees
            // Celsius whatever unit the caller passes.
            double number = iAnalyzer.ConvertTemperatureValue(controllingTemperature, temperatureUnit, TemperatureUnit.C);
            // The double is formatted with the invariant culture, so the command always uses a
            // dot as the decimal separator.
            string order = ":ITERmal:TEMPerature:CH2:TARGet " + number.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n";
            return this.CommunicateOrder(order, 2000);
        }

        /// <summary>
        /// 设置上炉ON-OFF控制的时间间隔
        /// </summary>
        /// <param name="controlTimeInterval">上炉ON-OFF控制的时间间隔</param>
        /// <returns>返回是否成功</returns>
        public bool SetUpControllingTemperatureONidleOFFtimeInterval(int controlTimeInterval)
        {
            // The interval is appended as a plain integer with no unit. The getter below reads it
            // back with int.TryParse, which yields 0 and false on any non-integer reply.
            string order = ":ITERmal:TEMPerature:CH2:MODUlate " + controlTimeInterval + "\n";
            return this.CommunicateOrder(order, 2000);
        }


        /// <summary>
        /// 查询上炉控制温度(浴槽1)的ON-OFF控制的时间间隔
        /// </summary>
        /// <param name="controlTimeInterval">返回上炉控制温度(浴槽1)的ON-OFF控制的时间间隔</param>
        /// <returns>返回是否成功</returns>
        public bool GetUpControllingTemperatureONidleOFFtimeInterval(out int controlTimeInterval)
        {
            string order = ":ITERmal:TEMPerature:CH2:MODUlate?\n";
            return this.CommunicateOrder(order, 2000, out controlTimeInterval,
                (string[] returnValue, out int result) => {
                    return int.TryParse(returnValue[0], out result);
                }
            );
        }


        #endregion


        #region 下炉温度控制


        /// <summary>
        /// 设置下炉英寸抗震性控制温度对点设置温度恒温控制开关
        /// </summary>
        /// <param name="openCloseState">是否打开下炉温度恒温控制开关True：打开下炉恒温控制开关False：关闭下炉恒温控制开关</param>
        /// <returns>返回是否成功</returns>
        public bool SetDownincontrolofthenumericalpointsettingsthershockresistanceofthetemperaturesetting(OpenCloseState openCloseState)
        {
            // Switches constant-temperature control of the down furnace on CH1, sending the state
            // name just as the up-furnace switch does on CH2.
            string order = ":ITERmal:TEMPerature:CH1:ENABle " + openCloseState.ToString() + "\n";
            return this.CommunicateOrder(order, 2000);
        }


        /// <summary>
        /// 设置下炉英寸文件设置
        /// </summary>
        /// <param name="Downincontrolofthenumericalpointsettingsthershockresistanceofthetemperaturesetting">下炉英寸接触实验设置</param>
        /// <param name="T68TemperatureUnit">T68接触实验设置单位</param>
        /// <returns>返回是否成功</returns>
        public bool SetDownincontrolofthenumericalpointsettingsthershockresistanceofthetemperaturesetting(double Downincontrolofthenumericalpointsettingsthershockresistanceofthetemperaturesetting, TemperatureUnit T68TemperatureUnit)
        {
            // Uses the same Celsius conversion and invariant formatting as the up-furnace target,
            // addressed to CH1.
            double number = iAnalyzer.ConvertTemperatureValue(Downincontrolofthenumericalpointsettingsthershockresistanceofthetemperaturesetting, T68TemperatureUnit, TemperatureUnit.C);
            string order = ":ITERmal:TEMPerature:CH1:TARGet " + number.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n";
            return this.CommunicateOrder(order, 2000);
        }

        /// <summary>
        /// 设置下炉ON-OFF控制的时间间隔
        /// </summary>
        /// <param name="controlTimeInterval">下炉ON-OFF控制的时间间隔</param>
        /// <returns>返回是否成功</returns>
        public bool SetDownincontrolofthenumericalpointsettingsthershockresistanceofthecontroltimeinterval(int controlTimeInterval)
        {
            // Sends the down-furnace ON-OFF interval on CH1 as a plain integer, like the CH2
            // setter.
            string order = ":ITERmal:TEMPerature:CH1:MODUlate " + controlTimeInterval + "\n";
            return this.CommunicateOrder(order, 2000);
        }



        #endregion




        #region 测量配置

        /// <summary>
        /// 设置上下炉控制源
        /// </summary>
        /// <param name="controlBath">上下炉控制源</param>
        /// <returns>返回是否成功</returns>
        public bool SetControlBath(ControlBathType controlBath)
        {
            // The order carries the ControlBathType member name, so renaming a member changes the
            // text sent.
            string order = ":SENSe:CONTrol " + controlBath.ToString() + "\n";
            return this.CommunicateOrder(order, 2000);
        }


        /// <summary>
        ///设置槽内温度外部偏差温度测量及温度修正 
        /// </summary>
        /// <param name="openCloseState">是否开启槽内温度(内部)外部偏差(探针)温度测量及温度修正</param>
        /// <returns>返回是否成功</returns>
        public bool SetSlotTemperatureExternalDeviationTemperatureMeasurementAndTemperatureCorrection(OpenCloseState openCloseState)
        {
            // :SENSe:CRC carries the OpenCloseState member name.
            string order = ":SENSe:CRC " + openCloseState.ToString() + "\n";
            return this.CommunicateOrder(order, 2000);
        }


        /// <summary>
        /// 设置槽内测量温度范围设置
        /// </summary>
        /// <param name="temperatureRange">设置槽内测量温度</param>
        /// <returns>返回是否成功</returns>
        public bool SetTemperatureRange(TemperatureRange temperatureRange)
        {
            string order;

            //使用下限
            if (!double.IsNaN(temperatureRange.LowerValue))
            {
                // The double is concatenated with default formatting, that is the current culture,
                // and Unit.Desc follows with no space. A lower bound of 0 gives :SENSe:RANGe 0
                // followed by the unit text.
                order = ":SENSe:RANGe " + temperatureRange.LowerValue + temperatureRange.Unit.Desc + "\n";
                // A failed lower order returns false at once, and the upper bound is not sent.
                if (!this.CommunicateOrder(order, 2000))
                    return false;
            }

            //可以使用下 上限
            if (!double.IsNaN(temperatureRange.UpperValue))
            {
                order = ":SENSe:RANGe " + temperatureRange.UpperValue + temperatureRange.Unit.Desc + "\n";
                if (!this.CommunicateOrder(order, 2000))
                    return false;
            }

            return true;
        }


        /// <summary>
        /// 查询设置槽内温度测量范围设置
        /// </summary>
        /// <param name="temperatureRange">返回槽内温度测量范围设置</param>
        /// <returns>返回是否成功</returns>
        public bool GetTemperatureRange(out TemperatureRange temperatureRange)
        {
            string order = ":SENSe:RANGe?\n";
            return this.CommunicateOrder(order, 2000, out temperatureRange,
                (string[] returnValue, out TemperatureRange result) =>
                {
                    // The reply fields are 0 lower bound, 1 upper bound and 3 a numeric unit code
                    // passed to Unit.Parse; field 2 is not read. A reply of 0,100,x,1 gives the
                    // range 0 to 100 in whatever unit Unit.Parse(1) returns.
                    string[] datas = returnValue[0].Split(',');
                    if (datas.Length != 0)
                    {
                        int unit = 0;
                        double lower = 0, up = 0;
                        // The && chain stops at the first field that fails. Any failure falls
                        // through to a NaN range with Unit.unknown and false.
                        if (iAnalyzer.ICStringToDouble(datas[0], out lower)
                            && iAnalyzer.ICStringToDouble(datas[1], out up)
                            && int.TryParse(datas[3], out unit))
                        {
                            Unit temperatureUnit = Unit.Parse(unit);
                            result = new TemperatureRange(lower, up, temperatureUnit);
                            return true;
                        }
                    }
                    result = new TemperatureRange(double.NaN, double.NaN, Unit.unknown);
                    return false;
                }
        );
        }

        #endregion


        #region 校准


        //查询校验参数
        /// <summary>
        /// 查询校验参数
        /// </summary>
        /// <param name="temperatureCalibration">返回校准参数</param>
        /// <returns>返回是否查询成功</returns>
        public bool GetCorrectiveParameters(out TemperatureCalibrationState temperatureCalibration)
        {
            bool response;
            temperatureCalibration = new TemperatureCalibrationState();
            string order = ":FETCh:CRCInformation?\n";
            // This query waits 3000 ms. The lambda builds a fresh TemperatureCalibrationState from
            // one status line.
            response = this.CommunicateOrder(order, 3000, out temperatureCalibration,
                (string[] returnValue, out TemperatureCalibrationState result) =>
                {
                    bool response1 = true;
                    result = new TemperatureCalibrationState();
                    if (returnValue.Count() > 0)
                    {
                        // The status fields are 0 stage, 1 state, 2 calibration number and 3 spot.
                        string[] states = returnValue[0].Split(',');
                        // "1" and "2" map to StageOne and StageTwo, and any other text, including
                        // "0", means StageClose.
                        if (states[0] == "1")
                            result.CurrentCalibrationStage = CalibrationStage.StageOne;
                        else if (states[0] == "2")
                            result.CurrentCalibrationStage = CalibrationStage.StageTwo;
                        else
                            result.CurrentCalibrationStage = CalibrationStage.StageClose;

                        // "0", "1" and "2" give StateClose, StateRuning and StateComplete; any
                        // other text gives StateError.
                        if (states[1] == "0")
                            result.CurrentCalibrationState = CalibrationState.StateClose;
                        else if (states[1] == "1")
                            result.CurrentCalibrationState = CalibrationState.StateRuning;
                        else if (states[1] == "2")
                            result.CurrentCalibrationState = CalibrationState.StateComplete;
                        else
                            result.CurrentCalibrationState = CalibrationState.StateError;
                        int currentCalibrationNumber;
                        // An unparseable calibration number makes the result false, while the
                        // other fields are still filled.
                        if (int.TryParse(states[2], out currentCalibrationNumber))
                        {
                            result.CurrentCalibrationNumber = currentCalibrationNumber;
                        }
                        else
                        {
                            response1 = false;
                        }
                        int currentCalibrationSpot;
                        // An unparseable spot is set to 0 and does not change the result. For
                        // example, 1,2,3,4 gives StageOne, StateComplete, number 3, spot 4 and
                        // true.
                        if (int.TryParse(states[3], out currentCalibrationSpot))
                        {
                            result.CurrentCalibrationSpot = currentCalibrationSpot;
                        }
                        else
                            result.CurrentCalibrationSpot = 0;

                        return response1;
                    }
                    else
                    {
                        return false;
                    }
                }
        );
            return response;
        }

        //发送校验数据
        /// <summary>
        /// 发送校验数据
        /// </summary>
        /// <param name="calibrationData">校验数据</param>
        /// <returns>是否返回成功</returns>
        public bool SendCorrectivedata(TemperatureCalibrationData calibrationData)
        {
            bool response;
            // Builds one order in two sections separated by a semicolon: correction data first,
            // then axial data. The count sent comes from CalibrationCount, not from the number of
            // items the loops write.
            string order = ":START:CRCData " + calibrationData.CorrectionData.NowProjectUnit.Desc + "," + calibrationData.CorrectionData.CalibrationCount;
            // Points and values are written as two separate runs, not in pairs. Two calibrations
            // (p1,v1) and (p2,v2) give ,p1,p2,v1,v2.
            foreach (var item in calibrationData.CorrectionData.StandardCalibrations)
                order += "," + iAnalyzer.DoubleToICString(item.point);
            foreach (var item in calibrationData.CorrectionData.StandardCalibrations)
                order += "," + iAnalyzer.DoubleToICString(item.value);
            // The correction date goes out as three fields, yyyy,MM,dd. The axial section then
            // starts with its unit text, height, ambient temperature and count.
            order += "," + calibrationData.CorrectionData.Date.ToString("yyyy,MM,dd") + ";" + calibrationData.AxialCalibrationDataItem.NowProjectUnit.Desc + "," + iAnalyzer.DoubleToICString(calibrationData.AxialCalibrationDataItem.Height) + "," + iAnalyzer.DoubleToICString(calibrationData.AxialCalibrationDataItem.AmbientTemperature) + "," + calibrationData.AxialCalibrationDataItem.CalibrationCount;
            // The axial items are written as four runs in turn: calibration points, control
            // temperature differences, kh and kl. So n items add 4n fields.
            foreach (var item in calibrationData.AxialCalibrationDataItem.CorrectionDatas)
                order += "," + iAnalyzer.DoubleToICString(item.CalibrationPoint);
            foreach (var item in calibrationData.AxialCalibrationDataItem.CorrectionDatas)
                order += "," + iAnalyzer.DoubleToICString(item.ControlTemperatureDifference);
            foreach (var item in calibrationData.AxialCalibrationDataItem.CorrectionDatas)
                order += "," + iAnalyzer.DoubleToICString(item.kh);
            foreach (var item in calibrationData.AxialCalibrationDataItem.CorrectionDatas)
                order += "," + iAnalyzer.DoubleToICString(item.kl);
            // The axial date closes the order. No *OPC? is appended, and the exchange waits 5000
            // ms.
            order += "," + calibrationData.AxialCalibrationDataItem.Date.ToString("yyyy,MM,dd") + "\n";

            response = this.CommunicateOrder(order, 5000);

            return response;
        }


        #endregion


        #region 控制设置和查询相关部分

        /// <summary>
        /// 查询槽内外部测量温度数据
        /// </summary>
        /// <param name="TemperatureDataValue">槽内外部测量温度数据</param>
        /// <returns>返回是否成功</returns>
        public bool GetTemperatureData(out TemperatureDataValue TemperatureDataValue)
        {
            // Reads :FETCh:CNMData? and maps it like GetCH2RealTimeData. It needs 9 or more
            // fields, reads fields 0 to 7, and uses degrees Celsius, ohms and millivolts.
            string order = ":FETCh:CNMData?\n";
            TemperatureDataValue Data = new TemperatureDataValue();
            bool parsed = this.CommunicateOrder(order, 2000, out Data,
                (string[] returnValue, out TemperatureDataValue result) =>
                {
                    string[] temps = returnValue[0].Split(',');
                    result = new TemperatureDataValue();
                    if (temps.Length > 8)
                    {
                        // response is never changed, so a long enough reply succeeds even when
                        // some fields fail to parse and stay unset.
                        bool response = true;
                        double temper;
                        if (iAnalyzer.ICStringToDouble(temps[0], out temper))
                            result.CurrentTemperature = new Temperature(temper, TemperatureUnit.C);
                        double temper1;
                        if (iAnalyzer.ICStringToDouble(temps[1], out temper1))
                            result.InsideTemperature = new Temperature(temper1, TemperatureUnit.C);
                        double temper2;
                        if (iAnalyzer.ICStringToDouble(temps[2], out temper2))
                            result.ExternalTemperature = new Temperature(temper2, TemperatureUnit.C);
                        double temper3;
                        if (iAnalyzer.ICStringToDouble(temps[3], out temper3))
                            result.ExternalCH1TemperatureDifference = new Temperature(temper3, TemperatureUnit.C);
                        double temper4;
                        if (iAnalyzer.ICStringToDouble(temps[4], out temper4))
                            result.InsideOriginalTemperature = new Temperature(temper4, TemperatureUnit.C);
                        double temper5;
                        if (iAnalyzer.ICStringToDouble(temps[5], out temper5))
                            result.OriginalResistanceValue = new Resistance(temper5, ResistanceUnit.Ohm);
                        double temper6;
                        if (iAnalyzer.ICStringToDouble(temps[6], out temper6))
                            result.TemperatureDifference = new Temperature(temper6, TemperatureUnit.C);
                        double temper7;
                        if (iAnalyzer.ICStringToDouble(temps[7], out temper7))
                            result.VoltageDifference = new Voltage(temper7, VoltageUnit.mV);
                        return response;
                    }
                    else
                        return false;
                }
        );
            TemperatureDataValue = Data;
            return parsed;


        }

        /// <summary>
        ///查询槽内温度数据 
        /// </summary>
        ///<param name="TemperatureDataValue">槽内测量温度数据</param>
        ///<returns>返回是否成功</returns>
        public bool GetInsideOfTroughTemperatureData(out TemperatureTestData TemperatureDataValue)
        {
            // Sends the same CH2Data query as GetCH2RealTimeData, but reads the reply as a count
            // followed by three runs of values.
            string order = ":FETCh:CH2Data?\n";
            TemperatureTestData Data = new TemperatureTestData();
            bool parsed = this.CommunicateOrder(order, 2000, out Data,
                (string[] returnValue, out TemperatureTestData result) =>
                {
                    string[] temps = returnValue[0].Split(',');
                    result = new TemperatureTestData();
                    if (temps.Length != 0)
                    {
                        bool response = true;
                        int dataCount;
                        // Field 0 is the count N. If it fails to parse, int.TryParse leaves N at
                        // 0, no item is read, and the result is false with an empty list.
                        if (int.TryParse(temps[0], out dataCount))
                            result.DataCount = dataCount;
                        else
                        {
                            response = false;
                        }
                        List<TemperatureTestItem> datas = new List<TemperatureTestItem>();
                        // Item i reads field i as its set point, field i+N as its external
                        // temperature and field i+2N as its reference temperature, so the reply
                        // needs 3N+1 fields. For 2,a,b,c,d,e,f, item 1 gets a,c,e and item 2 gets
                        // b,d,f.
                        for (int i = 1; i < dataCount + 1; i++)
                        {
                            TemperatureTestItem dataItem = new TemperatureTestItem();
                            double Setpoint;
                            // A field that fails to parse leaves that value unset and makes the
                            // result false, but the item is still added to the list.
                            if (iAnalyzer.ICStringToDouble(temps[i], out Setpoint))
                                dataItem.SetPoint = Setpoint;
                            else
                            {
                                response = false;
                            }
                            double EXTTemperatureValue;
                            if (iAnalyzer.ICStringToDouble(temps[i + dataCount], out EXTTemperatureValue))
                                dataItem.EXTTemperatureValue = EXTTemperatureValue;
                            else
                            {
                                response = false;
                            }
                            double ReferenceTemperatureValue;
                            if (iAnalyzer.ICStringToDouble(temps[i + dataCount * 2], out ReferenceTemperatureValue))
                                dataItem.ReferenceTemperatureValue = ReferenceTemperatureValue;
                            else
                            {
                                response = false;
                            }
                            datas.Add(dataItem);
                        }
                        result.DataList = datas;
                        return response;
                    }
                    else
                        return false;
                }
        );
            // The object filled by CommunicateOrder is copied to the out parameter, and the parse
            // flag is returned.
            TemperatureDataValue = Data;
            return parsed;
        }

        #endregion


    }
}
