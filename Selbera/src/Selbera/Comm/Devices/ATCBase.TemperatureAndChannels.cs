/*
 * Builds SCPI-style text commands for a temperature controller and sends them through the
 * inherited OnExecute and OnExecuteCheckError calls, covering temperature control, thermal-field
 * calibration, reference sensors and the two measurement channels. Setters format their arguments
 * into one command string and return a plain iResponse. Queries wrap a parsing lambda, mostly an
 * AnalyseReturnValue method, in an AnalyseReturnValueHandler, so the reply string becomes a typed
 * result. Several channel setters put formatting in public Create*Command methods, which return
 * the string without sending it. SetTemperatureRange writes the range and then reads it back
 * through GetTemperatureRange to confirm it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selbera.Domain;
using Selbera.Comm.Data.Recorder;
using Selbera.Domain.Thermology;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Protocol;
using Selbera.Domain.DataProcessing;
using Selbera.Comm.Commander;
using Selbera.Comm.ProtocolHandle;
using Selbera.Comm.Devices.ATC.Data;
using System.IO.Ports;
using Selbera.Domain.Electricity;
using Selbera.Comm.Data.ATC;
using Selbera.Comm.Devices.ATC;
using Selbera.Comm.Service.Status;
using System.Linq.Expressions;
using Selbera.Comm.DataProcessing.LinearCal;
using Selbera.Comm.Data.FT163.Dns;
using Newtonsoft.Json;
using Selbera.Comm.Devices.PCB.Data;
using Wire = Selbera.Comm.Devices.ATC.Data.Wire;
using VoltageType = Selbera.Comm.Devices.ATC.Data.VoltageType;
using TypeOfUse = Selbera.Comm.Devices.ATC.Data.TypeOfUse;
using ElectricityItemType = Selbera.Comm.Devices.ATC.Data.ElectricityItemType;
using TCChannelInfo = Selbera.Comm.Devices.ATC.Data.TCChannelInfo;
using RTDChannelInfo = Selbera.Comm.Devices.ATC.Data.RTDChannelInfo;
using CJCType = Selbera.Comm.Devices.ATC.Data.CJCType;
using EnumDescription = Selbera.Comm.Devices.PCB.Task.Types.EnumDescription;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 温度控制器
    /// </summary>
    public partial class ATCBase : SCPI_ECHO_BaseDevice, Interface.IResettable, Interface.IVersionStringReadable, Interface.ISerialNumberModifiable, Interface.IDevTypeModifiable, Interface.IKeyboardLockable, Interface.ISystemDateTimeModifiable
    {
        #region 公用命令

        /// <summary>
        /// 把控制器温度状态设置为测量模式
        /// </summary>
        /// <returns>iResponse为true则成功 反之则失败</returns>
        public iResponse SetTemperatureMeasureMode()
        {
            // A fixed command with no arguments; success or failure comes only from
            // OnExecuteCheckError, and no reply value is parsed.
            string cmd_temPratureStatus = "SOURce:TEMPerature:STATus:MEASure";
            return OnExecuteCheckError(cmd_temPratureStatus);
        }

        #endregion

        #region 温度

        /// <summary>
        /// 读取控制器温度的运行状态
        /// </summary>
        /// <returns>若返回值是TemperatureControlerState.none则代表不成功</returns>
        public iResponse<ControllingTemperatureState> GetControllingTemperatureStatus()
        {
            string cmd_temperatureControlState = "SOURce:TEMPerature:STATus?";
            // The parser is built as an expression tree and compiled on every call before it is
            // wrapped in the handler. The compiled delegate calls the same
            // ToTemperatureControllerState method that a plain lambda would.
            Expression<Func<string, ControllingTemperatureState>> analysis = v => AnalyseReturnValue.ToTemperatureControllerState(v);
            AnalyseReturnValueHandler<ControllingTemperatureState> handler = new AnalyseReturnValueHandler<ControllingTemperatureState>(analysis.Compile());
            // An explicit iPolicy is passed here, while most queries in this class use the
            // OnExecute overload without one. GetVoltageChannelProfile passes the same four
            // arguments.
            iPolicy policy = new iPolicy(5000, 100, 1, Policy.Eof);
            return OnExecute(handler, policy, cmd_temperatureControlState);
        }

        /// <summary>
        /// 获取当前处理的值
        /// </summary>
        public iResponse<TemperatureControllerProcessValue> GetCurrentControlData()
        {
            string cmd_GetCurrentControlData = "MEASure:SCALar:CONTrol?";
            AnalyseReturnValueHandler<TemperatureControllerProcessValue> handler = new AnalyseReturnValueHandler<TemperatureControllerProcessValue>((v) =>
                {
                    // The reply's prefix picks the parser: a reply starting with "Manufactor" goes
                    // to ToControlDataProduceFactory, and any other reply goes to ToControlData.
                    // The match is case-sensitive, so "manufactor..." takes the second path.
                    if (v.StartsWith("Manufactor") == true)
                    {
                        return AnalyseReturnValue.ToControlDataProduceFactory(v);
                    }
                    else
                    {
                        return AnalyseReturnValue.ToControlData(v);
                    }
                });
            return OnExecute(handler, cmd_GetCurrentControlData);
        }

        /// <summary>
        /// 设置稳定度
        /// </summary>
        public iResponse SetStability(Temperature t)
        {
            // The command is "SOURce:TEMPerature:STABility " followed by the value from
            // DataConverter.DoubleToICString(t.Value, 7), a comma, and the numeric unit ID from
            // GetUnitID. The value is sent in the unit it carries and is not converted first.
            string cmd_stability = "SOURce:TEMPerature:STABility " + DataConverter.DoubleToICString(t.Value, 7) + "," + GetUnitID(t.Unit).ToString();
            return OnExecuteCheckError(cmd_stability);
        }

        /// <summary>
        /// 查询稳定度
        /// </summary>
        public iResponse<Temperature> GetStability()
        {
            string cmd_Stability = "SOURce:TEMPerature:STABility?";
            // Parsing the reply into a Temperature is handed to InnerGetTemperature, which
            // GetControlDeviation and GetSlewrateValue also use, so all three queries share one
            // reply format.
            return InnerGetTemperature(cmd_Stability);
        }
        /// <summary>
        /// 查询稳定度范围
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureRange> GetStabilityRange()
        {
            string cmd_Stability = "SOURce:TEMPerature:STABility:LIMit?";
            // The ":LIMit?" form of the command asks for the allowed range and not the current
            // value. InnerGetTemperatureRange parses it, as it does for the deviation and slew
            // range queries.
            return InnerGetTemperatureRange(cmd_Stability);
        }

        /// <summary>
        /// 设置控制偏差
        /// </summary>
        public iResponse SetControlDeviation(Temperature t)
        {
            // This has the same shape as SetStability, value then comma then unit ID, with the
            // same second argument of 7 to DoubleToICString. Only the TARTolerance keyword is
            // different.
            string cmd_setTemperatureDeviation = "SOURce:TEMPerature:TARTolerance " + DataConverter.DoubleToICString(t.Value, 7) + "," + GetUnitID(t.Unit).ToString();
            return OnExecuteCheckError(cmd_setTemperatureDeviation);
        }

        /// <summary>
        /// 查询当前的控制偏差
        /// </summary>
        public iResponse<Temperature> GetControlDeviation()
        {
            string cmd_getTemperatureDeviation = "SOURce:TEMPerature:TARTolerance?";
            return InnerGetTemperature(cmd_getTemperatureDeviation);
        }
        /// <summary>
        /// 查询控制偏差范围
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureRange> GetControlDeviationRange()
        {
            string cmd_getControlDeviationRange = "SOURce:TEMPerature:TARTolerance:LIMit?";
            return InnerGetTemperatureRange(cmd_getControlDeviationRange);
        }

        /// <summary>
        /// 设置温升速率值
        /// </summary>
        public iResponse SetSlewrateValue(Temperature t)
        {
            // Unlike the stability and deviation setters, this passes 3 as the second argument to
            // DoubleToICString. The unit ID is still appended after a comma.
            string cmd_setSlewrateValue = "SOURce:TEMPerature:SLEW " + DataConverter.DoubleToICString(t.Value, 3) + "," + GetUnitID(t.Unit).ToString();
            return OnExecuteCheckError(cmd_setSlewrateValue);
        }

        /// <summary>
        /// 设置温度上升百分比
        /// </summary>
        /// <param name="percent">上升百分比（0~100）</param>
        public iResponse SetSlewratePercent(double percent)
        {
            // The percent is written with DoubleToICString(percent, 2) and has no unit appended,
            // unlike SetSlewrateValue. The 0~100 range in the doc comment is not checked here, so
            // the value is sent as given.
            string cmd_setslewratePercent = "SOURce:TEMPerature:PERSlew  " + DataConverter.DoubleToICString(percent, 2);
            return OnExecuteCheckError(cmd_setslewratePercent);
        }

        /// <summary>
        /// 查询温度上升值
        /// </summary>
        public iResponse<Temperature> GetSlewrateValue()
        {
            string cmd_getSlewrateValue = "SOURce:TEMPerature:SLEW?";
            return InnerGetTemperature(cmd_getSlewrateValue);
        }

        /// <summary>
        /// 获取温度上升百分比(0~100)
        /// </summary>
        public iResponse<double> GetSlewratePercent()
        {
            string cmd_getSlewratePercent = "SOURce:TEMPerature:PERSlew?";
            // InnerGetDouble returns a bare number with no unit, which matches the unitless
            // percent that SetSlewratePercent sends.
            return InnerGetDouble(cmd_getSlewratePercent);
        }
        /// <summary>
        /// 查询温升速率值范围
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureRange> GetSlewrateValueRange()
        {
            string cmd_getSlewrateValueRange = "SOURce:TEMPerature:SLEW:LIMit?";
            return InnerGetTemperatureRange(cmd_getSlewrateValueRange);
        }

        #endregion

        #region 系统温度

        /// <summary>
        /// 设置温度默认单位
        /// </summary>
        public iResponse SetTemperatureUnit(Unit unit)
        {
            // GetUnitID turns the Unit into the numeric ID the device expects. GetTemperatureUnit
            // reverses this with GetUnit, so the two methods must agree on the same mapping.
            string cmd_setTemperatureUnit = string.Format("UNIT:TEMPerature {0}", GetUnitID(unit));
            return OnExecuteCheckError(cmd_setTemperatureUnit);
        }

        /// <summary>
        /// 获取温度单位
        /// </summary>
        public iResponse<Unit> GetTemperatureUnit()
        {
            string cmd_getTemperatureUnit = "UNIT:TEMPerature?";
            AnalyseReturnValueHandler<Unit> handler = new AnalyseReturnValueHandler<Unit>((v) =>
            {
                Unit u = Unit.unknown;
                // The reply is read as an integer and mapped back to a Unit, and that result
                // always replaces the unknown placeholder set on the line above.
                u = this.GetUnit(AnalyseReturnValue.ToInt(v));
                return u;
            });

            return OnExecute(handler, cmd_getTemperatureUnit);
        }

        /// <summary>
        /// 设置内部温度显示小数位
        /// </summary>
        /// <param name="decimals">0~2</param>
        public iResponse SetInnerTemperatureDisplayDecimals(int decimals)
        {
            // The 0~2 range in the doc comment is not checked here. The integer is written in its
            // default string form after the CONTroller keyword.
            string cmd_InnerTemperatureDisplayDecimals = string.Format("DISPlay:DECimals:CONTrol {0}", decimals);
            return OnExecuteCheckError(cmd_InnerTemperatureDisplayDecimals);
        }

        /// <summary>
        /// 获取外部温度显示的小数位
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetExternalTemperatureDisplayDecimals()
        {
            string cmd_getExternalTemperatureDisplayDecimals = "DISPlay:DECimals:REF?";
            // The reply is parsed with AnalyseReturnValue.ToInt and nothing else, so the value is
            // returned exactly as the device reports it.
            AnalyseReturnValueHandler<int> handler = new AnalyseReturnValueHandler<int>(v => AnalyseReturnValue.ToInt(v));
            return OnExecute(handler, cmd_getExternalTemperatureDisplayDecimals);
        }

        /// <summary>
        /// 设置外部温度显示的小数位
        /// </summary>
        /// <param name="decimals">0~3</param>
        public iResponse SetExternalTemperatureDisplayDecimals(int decimals)
        {
            // This targets the REF display setting, the same keyword
            // GetExternalTemperatureDisplayDecimals queries. The 0~3 range in the doc comment is
            // not checked, so the value is sent as given.
            string cmd_setExternalTemperatureDisplayDecimals = string.Format("DISPlay:DECimals:REF  {0}", decimals);
            return OnExecuteCheckError(cmd_setExternalTemperatureDisplayDecimals);
        }

        /// <summary>
        /// 获取温度模块转换范围
        /// </summary>
        public iResponse<TemperatureRange> GetTemTransferRange()
        {
            string cmd_GetTransferRange = "DIAGnostic:CONTroller:RANGe:TRANsfer?";
            // This uses the same ToTemperatureRange parser as GetTemperatureRange, but it queries
            // the transfer range under DIAGnostic:CONTroller and not the measurement range.
            AnalyseReturnValueHandler<TemperatureRange> handler = new AnalyseReturnValueHandler<TemperatureRange>(v => AnalyseReturnValue.ToTemperatureRange(v));
            return OnExecute(handler, cmd_GetTransferRange);
        }

        /// <summary>
        /// 设置温度模块转换范围
        /// </summary>
        /// <returns>反之则失败</returns>
        public iResponse SetTemTransferRange(TemperatureRange range)
        {
            // The bounds come from LowerValue and UpperValue, and the unit is written as
            // range.Unit.Value directly, not through GetUnitID as SetTemperatureRange does.
            string cmd_setTransferRange = string.Format("DIAGnostic:CONTroller:RANGe:TRANsfer {0},{1},{2}",
                DataConverter.DoubleToICString(range.LowerValue),
                DataConverter.DoubleToICString(range.UpperValue),
                range.Unit.Value);
            // This is sent with OnExecute and not OnExecuteCheckError, unlike most setters in this
            // class, so only the outcome that OnExecute reports decides the result.
            return OnExecute(cmd_setTransferRange);
        }

        /// <summary>
        /// 热场校正启动阶段1/阶段2
        /// </summary>
        public iResponse SetTemperatureCalibrationStage(CalibrationStage stage)
        {
            string cmd_value = string.Empty;
            // StageOne sends the STARt command with P1 and StageTwo sends it with P2. Any other
            // stage value leaves cmd_value as it was set above.
            if (stage == CalibrationStage.StageOne)
                cmd_value = @"DIAGnostic:CONTroller:TEMP:STARt P1";
            else if (stage == CalibrationStage.StageTwo)
                cmd_value = @"DIAGnostic:CONTroller:TEMP:STARt P2";
            return OnExecuteCheckError(cmd_value);
        }

        /// <summary>
        /// 读取温度校正状态
        /// </summary>
        public iResponse<TemperatureCalibrationState> GetTemperatureFieldData()
        {
            string cmd_value = "DIAGnostic:CONTroller:TEMP:QUERy?";
            // Per the doc comments, the thermal-field commands here share the
            // DIAGnostic:CONTroller:TEMP prefix. STARt starts a stage, QUERy? reads the
            // calibration state, CALSave saves and ends, and CALData? reads the stored calibration
            // data.
            AnalyseReturnValueHandler<TemperatureCalibrationState> handler = new AnalyseReturnValueHandler<TemperatureCalibrationState>(v => AnalyseReturnValue.ToTemperatureCalibrationState(v));
            return OnExecute(handler, cmd_value);
        }

        /// <summary>
        /// 热场校正保存数据并结束
        /// </summary>
        public iResponse ThermalFielSavedDataAndClose()
        {
            string cmd_save = "DIAGnostic:CONTroller:TEMP:CALSave";
            return OnExecuteCheckError(cmd_save);
        }

        /// <summary>
        /// 热场校正数据
        /// </summary>
        public iResponse<TemperatureCalibrationData> GetTemperatureCalibrationData()
        {
            string cmd_get = "DIAGnostic:CONTroller:TEMP:CALData?";
            AnalyseReturnValueHandler<TemperatureCalibrationData> handler = new AnalyseReturnValueHandler<TemperatureCalibrationData>(v => AnalyseReturnValue.ToTemperatureCalibrationData(v));
            return OnExecute(handler, cmd_get);
        }

        /// <summary>
        /// SetTemperatureRange 设置温度模块测量范围
        /// </summary>
        /// <param name="range">需要设置的范围</param>
        /// <returns></returns>
        public iResponse SetTemperatureRange(TemperatureRange range)
        {
            // Here the bounds come from range.Lower.Value and range.Upper.Value, and the unit goes
            // through GetUnitID, which is a different form from SetTemTransferRange.
            string command = string.Format("DIAGnostic:RANGe {0},{1},{2}", DataConverter.DoubleToICString(range.Lower.Value), DataConverter.DoubleToICString(range.Upper.Value), GetUnitID(range.Unit));
            var rep = OnExecuteCheckError(command);
            // If the write itself reports an error, that response is returned at once and no
            // read-back is attempted.
            if (!rep.IsCorrect)
            {
                return rep;
            }
            // The range is read back after the write. The method only succeeds when the device
            // reports the same range that was requested.
            var getrange = GetTemperatureRange();
            // The comparison uses TemperatureRange's == operator on the parsed result. For
            // example, if the device rounds or clamps a requested -40..150 range, the values no
            // longer match and the else branch is taken.
            if (getrange != null && getrange.Result == range)
            {
                return rep;
            }
            else
            {
                // On a mismatch, a failed response is built that carries the read-back reply
                // content and iErrorCode.Fault3002, so the caller can see what the device actually
                // reports.
                return new iResponse(getrange.Content, false, iErrorCode.Fault3002);
            }
        }

        /// <summary>
        /// GetTemperatureRange获取温度模块测量范围
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureRange> GetTemperatureRange()
        {
            string command = "DIAGnostic:RANGe?";
            AnalyseReturnValueHandler<TemperatureRange> handler = new AnalyseReturnValueHandler<TemperatureRange>(v => AnalyseReturnValue.ToTemperatureRange(v));
            return OnExecute(handler, command);
        }

        /// <summary>
        /// GetTemperatureDataValue 获取当前温度模块工作状态 
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureDataValue> GetTemperatureDataValue()
        {
            string cmd = "MEASure:SCALar:TEMPerature?";
            AnalyseReturnValueHandler<TemperatureDataValue> handler = new AnalyseReturnValueHandler<TemperatureDataValue>((v) =>
                {
                    // This is the same prefix rule as GetCurrentControlData: replies starting with
                    // "Manufactor" use the factory parser, and any other reply uses
                    // ToTemperatureData.
                    if (v.StartsWith("Manufactor") == true)
                    {
                        return AnalyseReturnValue.ToTemperatureDataFromProduceFactory(v);
                    }
                    else
                    {
                        return AnalyseReturnValue.ToTemperatureData(v);
                    }
                });
            return OnExecute(handler, cmd);
        }

        /// <summary>
        /// 获取温控指令 ：8.36 DIAGnostic:CONTroller:RUNinfo?
        /// </summary>
        /// <returns></returns>
        public iResponse<ControllerRunInfo> GetControllerRunInfo()
        {
            // The query carries the argument " 2" inside the command string itself. The doc
            // comment refers to the command without that argument.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 2";
            AnalyseReturnValueHandler<ControllerRunInfo> handler = new AnalyseReturnValueHandler<ControllerRunInfo>((v) =>
            {
                // The reply is split on commas only to count its fields. ToControllerRunInfo still
                // receives the whole unsplit string.
                string[] info = v.Split(',');
                // 这样避免出现的'0.239130E-2'注意格式 
                if (info.Count() >= 24)
                {
                    // A reply with 24 or more comma-separated fields is accepted. A shorter one
                    // throws DataErrorException holding the raw reply, so a truncated reply is not
                    // parsed into partial data.
                    return AnalyseReturnValue.ToControllerRunInfo(v);
                }
                else
                {
                    throw new DataErrorException(v);
                }
            });
            return OnExecute(handler, cmd);
        }

        /// <summary>
        /// 热场校正
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureTestData> GetTemperatureTestData()
        {
            string cmd = "DIAGnostic:CONTroller:TEMP:QDIFfdata?";
            // Despite the doc comment, this is a query: it reads the QDIFfdata? reply and parses
            // it with ToTemperatureTestData.
            AnalyseReturnValueHandler<TemperatureTestData> handler = new AnalyseReturnValueHandler<TemperatureTestData>(v => AnalyseReturnValue.ToTemperatureTestData(v));
            return OnExecute(handler, cmd);
        }

        #region 热场校正的三条指令（X）

        /// <summary>
        /// 设置校正点
        /// </summary>
        /// <param name="Point"></param>
        /// <returns></returns>
        public iResponse SetTemperatureCalibrationPoint(List<double> Point)
        {
            //DIAGnostic:CONTroller:TEMP:RSETfacsetpoints<Set-setpoints>, [<station1>{,<station2>}]
            //Set-setpoints：校准时设置的温度校准点，逗号分割
            //若不传station1和station2，默认为0,n-1其中n表示有多少个校准点 
            StringBuilder setp= new StringBuilder();
            // Each point is joined as its invariant-culture string plus a trailing comma. The last comma
            // is cut on the next step, so {20, 50.5} becomes "20,50.5". Number formatting here
            // uses the invariant culture, not DataConverter.
            foreach (double d in Point)
            {
                setp.Append(d.ToString(System.Globalization.CultureInfo.InvariantCulture)+",");
            }
            setp.Remove(setp.Length - 1, 1);
            // The station argument always spans the whole point list, from 0 to Count - 1. For
            // example, three points {20, 50, 80} give "20,50,80" and "0,2".
            string station = string.Format("{0},{1}", 0, Point.Count - 1);
            // Both the point list and the station pair are wrapped in double quotes, so each goes
            // to the device as one string argument even though it contains commas.
            string cmd = string.Format("DIAGnostic:CONTroller:TEMP:RSETfacsetpoints \"{0}\",\"{1}\"", setp.ToString(), station);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 查询当前的校正数据
        /// </summary>
        /// <returns></returns>
        public iResponse<CalibrationInterfaceData> GetCalibrationInterfaceData()
        {
            // The reply is parsed with AnalyseReturnValue.ToIndication into
            // CalibrationInterfaceData.
            string cmd = "DIAGnostic:CONTroller:TEMP:SDATa?";
            AnalyseReturnValueHandler<CalibrationInterfaceData> handler = new AnalyseReturnValueHandler<CalibrationInterfaceData>(v => AnalyseReturnValue.ToIndication(v));
            return OnExecute(handler, cmd);
        }

        /// <summary>
        /// 校准控制器的参数信息（轴向校准）
        /// </summary>
        public iResponse SetAxialCalibrationData(ControllerAxialCalData data)
        {
            StringBuilder result = new StringBuilder();
            // The command starts with the field-calibration keyword and then the fixed leading
            // arguments "Manufactor,3721,1001", which are sent unchanged on every call.
            result.Append("CALibration:CONTroller:DATA:FIELd:ABSolute Manufactor,3721,1001,");
            result.Append(data.Optimization.ToString() + ",");
            result.Append(data.Tair.ToString() + ",");
            // CalPointCount is sent as its own value and is not compared with the lengths of the
            // lists that follow, so the caller must keep them consistent.
            result.Append(data.CalPointCount.ToString() + ",\"");
            // Each list is written as a quoted comma-joined group. Every element gets a trailing
            // comma, the last comma is removed, and the closing quote is then appended. For
            // example, SetPointList {20, 50} becomes "20,50". Elements use their own ToString().
            for (int i = 0; i < data.SetPointList.Count; i++)
            {
                result.Append(data.SetPointList[i].ToString() + ",");
            }
            result.Remove(result.Length - 1, 1);
            result.Append("\",\"");
            for (int i = 0; i < data.DTCList.Count; i++)
            {
                result.Append(data.DTCList[i].ToString() + ",");
            }
            result.Remove(result.Length - 1, 1);
            result.Append("\",\"");
            for (int i = 0; i < data.KhList.Count; i++)
            {
                result.Append(data.KhList[i].ToString() + ",");
            }
            result.Remove(result.Length - 1, 1);
            result.Append("\",\"");
            for (int i = 0; i < data.KlList.Count; i++)
            {
                result.Append(data.KlList[i].ToString() + ",");
            }
            result.Remove(result.Length - 1, 1);
            result.Append("\",");
            // The date is written as three separate unpadded numbers, year, month and day. For
            // example, the fifth of March in a given year becomes "<year>,3,5" with no leading
            // zeros.
            result.Append(data.CalDate.Year.ToString() + ",");
            result.Append(data.CalDate.Month.ToString() + ",");
            result.Append(data.CalDate.Day.ToString());
            return OnExecuteCheckError(result.ToString());
        }
        /// <summary>
        /// 校准外部参考传感器参考温度（指示校准）
        /// </summary>
        public iResponse SetRefCalibrationData(ControllerRefCalData data)
        {
            StringBuilder result = new StringBuilder();
            // This has the same layout as SetAxialCalibrationData but uses the INDication keyword
            // and only two quoted lists, TRefList and then TintList. There are no Optimization or
            // Tair fields.
            result.Append("CALibration:CONTroller:DATA:INDication:ABSolute Manufactor,3721,1001,");
            result.Append(data.CalPointCount.ToString() + ",\"");
            for (int i = 0; i < data.TRefList.Count; i++)
            {
                result.Append(data.TRefList[i].ToString() + ",");
            }
            result.Remove(result.Length - 1, 1);
            result.Append("\",\"");
            for (int i = 0; i < data.TintList.Count; i++)
            {
                result.Append(data.TintList[i].ToString() + ",");
            }
            result.Remove(result.Length - 1, 1);
            result.Append("\",");
            result.Append(data.CalDate.Year.ToString() + ",");
            result.Append(data.CalDate.Month.ToString() + ",");
            result.Append(data.CalDate.Day.ToString());
            return OnExecuteCheckError(result.ToString());
        }

        /// <summary>
        /// 校准控制器参考传感器参考温度（SELF指示校准）
        /// </summary>
        public iResponse SetSelfCalibrationData(ControllerRefCalData data)
        {
            StringBuilder result = new StringBuilder();
            // This differs from SetRefCalibrationData only in the keyword, which has the
            // FACTorsecondorder level, and in the leading arguments, which begin at "3721,1001"
            // without "Manufactor,".
            result.Append("CALibration:CONTroller:DATA:FACTorsecondorder:INDication:ABSolute 3721,1001,");
            result.Append(data.CalPointCount.ToString() + ",\"");
            for (int i = 0; i < data.TRefList.Count; i++)
            {
                result.Append(data.TRefList[i].ToString() + ",");
            }
            result.Remove(result.Length - 1, 1);
            result.Append("\",\"");
            for (int i = 0; i < data.TintList.Count; i++)
            {
                result.Append(data.TintList[i].ToString() + ",");
            }
            result.Remove(result.Length - 1, 1);
            result.Append("\",");
            result.Append(data.CalDate.Year.ToString() + ",");
            result.Append(data.CalDate.Month.ToString() + ",");
            result.Append(data.CalDate.Day.ToString());
            return OnExecuteCheckError(result.ToString());
        }

        #endregion

        #endregion

        #region 第三根铂丝

        /// <summary>
        /// 获取是否有外部参考传感器(INDICA温度模块)
        /// </summary>
        public iResponse<ExternalSensorState> GetfExternalReferenceSensorAvailableState()
        {
            string cmd = "SENSor:REF:AVAilable?";
            // The reply is parsed with ToExternalReferenceSensorAvailableState into an
            // ExternalSensorState.
            AnalyseReturnValueHandler<ExternalSensorState> handler = new AnalyseReturnValueHandler<ExternalSensorState>(v => AnalyseReturnValue.ToExternalReferenceSensorAvailableState(v));
            return OnExecute(handler, cmd);
        }

        /// <summary>
        /// 获取外部参考铂丝传感器信息
        /// </summary>
        public iResponse<TemperatureSensorInfoData> GetExternalReferenceSensorInfo()
        {
            string cmd = "SENSor:REF:SENSorinfo?";
            // This reads the sensor information for the external reference sensor through the REF
            // branch and parses it with ToTemperatureSensorInfo.
            AnalyseReturnValueHandler<TemperatureSensorInfoData> handler = new AnalyseReturnValueHandler<TemperatureSensorInfoData>(v => AnalyseReturnValue.ToTemperatureSensorInfo(v));
            return OnExecute(handler, cmd);
        }

        #region 传感器管理相关
        /// <summary>
        /// 增加传感器信息
        /// </summary>
        public iResponse SensorInfoAdd(string type, TemperatureSensorInfo sensorInfo)
        {
            string resultStr;
            ushort hash;
            // SerializeTemperatureSensorInfo returns a byte array and also puts out a string and a
            // hash. Only the string form, resultStr, goes into the command.
            byte[] result = TemperatureSensorInfo.SerializeTemperatureSensorInfo(sensorInfo, out resultStr, out hash);
            // The type string is sent unquoted before the comma, and the serialized sensor text is
            // wrapped in double quotes.
            string cmd = string.Format("SENSor:SETSensorinfo:ADD {0},\"{1}\"", type.ToString(), resultStr);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 删除传感器信息
        /// </summary>
        public iResponse SensorInfoDelete(string ids)
        {
            // ids is put inside double quotes exactly as passed, with no splitting or escaping
            // here.
            string cmd = string.Format("SENSor:Delete \"{0}\"", ids);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 更新传感器信息
        /// </summary>
        public iResponse SensorInfoUpdate(SensorType type, TemperatureSensorInfo sensorInfo)
        {
            string resultStr;
            ushort hash;
            // The serialization is the same as in SensorInfoAdd. The SensorType enum is written by
            // its ToString() name, whereas SensorInfoAdd takes the type as a string.
            byte[] result = TemperatureSensorInfo.SerializeTemperatureSensorInfo(sensorInfo, out resultStr, out hash);
            // "UPDate" is followed by a space and the type, as in the ADD command.
            string cmd = string.Format("SENSor:SETSensorinfo:UPDate {0},\"{1}\"", type.ToString(), resultStr);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 根据查询条件过滤
        /// </summary>
        public iResponse<List<SensorHeader>> GetSensorHeaders(SearchCondition condition)
        {
            string resultStr;
            ushort hash;
            // The search condition is serialized to a string and sent quoted. The hash it puts out
            // is not part of the command.
            SearchCondition.Serialize(condition, out resultStr, out hash);
            string cmd = string.Format("SENSor:SEARch? \"{0}\"", resultStr);
            // GetT01TaskData sends the query and turns the reply into the requested type, here a
            // list of SensorHeader.
            return GetT01TaskData<List<SensorHeader>>(cmd);
        }
        /// <summary>
        /// 根据唯一标识码查询传感器信息
        /// </summary>
        public iResponse<TemperatureSensorInfo> GetSensorInfo(string guid)
        {
            // The guid is quoted exactly as given. The reply is turned into a
            // TemperatureSensorInfo through GetT01TaskData, as GetSensorHeaders does.
            string cmd = string.Format("SENSor:INFormations? \"{0}\"", guid);
            return GetT01TaskData<TemperatureSensorInfo>(cmd);
        }
        #endregion

        #endregion

        #region 多通道

        /// <summary>
        /// 开启关闭温度通道
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetCHRelation( Relation state )
        {
            // The Relation value is sent as its integer value, not its name. Like
            // SetTemTransferRange, this uses OnExecute and not OnExecuteCheckError.
            string cmd = string.Format("SENSe:ELECtricity:CHATtached {0}", (int)state);
            return OnExecute(cmd);
        }

        /// <summary>
        /// 读取温度通道开关
        /// </summary>
        /// <returns></returns>
        public iResponse<Relation> GetCHRelation( )
        {
            string cmd = "SENSe:ELECtricity:CHATtached?";
            // The CHATtached? reply is turned back into a Relation by
            // AnalyseReturnValue.GetCHRelation.
            AnalyseReturnValueHandler<Relation> handler = new AnalyseReturnValueHandler<Relation>(v => AnalyseReturnValue.GetCHRelation(v));
            return OnExecute(handler, cmd);
        }

        /// <summary>
        /// 设置2个温度通道的模式
        /// </summary>
        public iResponse SetChannelItem(ChannelEnum channel, ElectricityItemType item)
        {
            // The command text comes from CreateSetChannelItemCommand, so that method can also be
            // called to get the same string without sending it.
            string cmd = CreateSetChannelItemCommand(channel, item);
            return OnExecuteCheckError(cmd);
        }

        public string CreateSetChannelItemCommand(ChannelEnum channel, ElectricityItemType item)
        {
            // The channel goes into the keyword as its integer value and the item as its enum
            // name. For example, a channel whose value is 1 and item Temp give
            // "SENSe:ELECtricity:CHITem1 Temp".
            string cmd = string.Format("SENSe:ELECtricity:CHITem{0} {1}", Convert.ToInt32(channel), item);
            return cmd;
        }
     
        public iResponse SetChannelItem(ElectricityItemType item)
        {
            // This overload has no channel argument. It sends a single item with the CHANsItem
            // keyword, not a per-channel CHITem keyword.
            string cmd = string.Format("SENSe:ELECtricity:CHANsItem {0}", item.ToString());

            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 查询2个温度通道的模式
        /// </summary>
        public iResponse<ElectricityItemType[]> GetChannelItem()
        {
            string cmd = "SENSe:ELECtricity:CHITem?";
            AnalyseReturnValueHandler<ElectricityItemType[]> handler = new AnalyseReturnValueHandler<ElectricityItemType[]>((v) =>
            {
                // The result always has two entries, one for each part of the reply, filled from
                // the first and second ';'-separated fields.
                ElectricityItemType[] types = new ElectricityItemType[2];
                types[0] = GetChannelItem(v, 1);             
                types[1] = GetChannelItem(v, 2);
               
                return types;

            });

            return OnExecute(handler, cmd);
        }

        /// <summary>
        ///  查询2个温度通道的电气参数
        /// </summary>
        /// <param name="v"></param>
        private ElectricityItemType GetChannelItem(string v,int index)
        {
            // The index is 1-based, and the reply must have at least that many parts separated by
            // ';'. For example, "TEMP;R" gives "TEMP" for index 1 and "R" for index 2.
            v = v.Split(';')[index -1];          
            // The match is exact and case-sensitive: only "TEMP" maps to Temp and only "R" maps to
            // R. Any other text, including "temp" or a part with spaces around it, becomes V.
            if (v == "TEMP")
            {
                return ElectricityItemType.Temp;
            }
            else if (v == "R")
            {
                return ElectricityItemType.R;
            }
            else
            {
                return ElectricityItemType.V;
            } 
        }

        /// <summary>
        /// 设置通道的热电偶参数
        /// </summary>
        /// <param name="channel">通道1/通道2</param>
        /// <param name="sensorName">热电偶类型名</param>
        /// <param name="cjcType">补偿类型</param>
        /// <param name="correctedValue">内部补偿温度</param>
        public iResponse SetTCChannelProfile(ChannelEnum channel, TCSensorTypeList sensorName, CJCType cjcType, Double correctedValue)
        {
            // The command is built by the enum overload of CreateSetTCChannelProfileCommand, so
            // the sensor name that is sent is the enum's description and not its identifier.
            string cmd = CreateSetTCChannelProfileCommand(channel, sensorName,  cjcType, correctedValue);
            return OnExecuteCheckError(cmd);
        }

        public string CreateSetTCChannelProfileCommand(ChannelEnum channel, TCSensorTypeList sensorName, CJCType cjcType, Double correctedValue)
        {
            // GetEnumDescription turns the TCSensorTypeList value into its description text. The
            // string overload then does all the formatting.
            string sensorNameStr = EnumDescription.GetEnumDescription(sensorName);
            return CreateSetTCChannelProfileCommand(channel, sensorNameStr, cjcType, correctedValue);
        }

        public string CreateSetTCChannelProfileCommand(ChannelEnum channel, string sensorName, CJCType cjcType, Double correctedValue)
        {
            // CJCType.USER is replaced by FIX before formatting, so USER is never sent. The
            // corrected value is still included in the command.
            if (cjcType == CJCType.USER)
                cjcType = CJCType.FIX;            // 这样处理一下是因为接口的用户模式不是以指令设置，3.23.6
            // The format is channel number in the keyword, then the quoted sensor name, the CJC
            // enum name and the corrected value from DataConverter.DoubleToICString.
            string cmd = string.Format("SENSe:ELECtricity:TCCHannel{0} \"{1}\",{2},{3}", Convert.ToInt32(channel)
                                                                                                            , sensorName
                                                                                                            , cjcType.ToString()
                                                                                                            , DataConverter.DoubleToICString(correctedValue));
           
            return cmd;

        }

        /// <summary>
        /// 查询热电偶通道
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public iResponse<TCChannelInfo> GetTCChannelProfile(int channel)
        {
            // The channel is a plain int here, while the setter takes a ChannelEnum, so callers
            // pass the number directly.
            string cmd = string.Format("SENSe:ELECtricity:TCCHannel{0}?", channel);
            AnalyseReturnValueHandler<TCChannelInfo> handler = new AnalyseReturnValueHandler<TCChannelInfo>(v => AnalyseReturnValue.ToTCChannelInfo(v));
            return OnExecute(handler, cmd);
        }

        /// <summary>
        /// T01设置通道RTD热电阻参数
        /// </summary>
        /// <param name="channel">通道</param>
        /// <param name="sensorName">传感器名Enum</param>
        /// <param name="sn">序列号</param>
        /// <param name="wireType">接线方式Enum</param>
        public iResponse SetRTDChannelProfile(ChannelEnum channel,RTDSensorTypeList sensorName, string sn, Wire wireType)
        {
            // This passes sensorName to the enum overload of CreateSetRTDChannelProfileCommand,
            // which uses the enum description.
            string cmd = CreateSetRTDChannelProfileCommand(channel,sensorName,sn,wireType);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// This overload takes the sensor name as a string and passes it straight to the string
        /// builder, with no description lookup.
        /// </summary>
        public iResponse SetRTDChannelProfile(ChannelEnum channel, string sensorName, string sn, Wire wireType)
        {
            string cmd = CreateSetRTDChannelProfileCommand(channel, sensorName, sn, wireType);
            return OnExecuteCheckError(cmd);
        }

        public string CreateSetRTDChannelProfileCommand(ChannelEnum channel, RTDSensorTypeList sensorName, string sn, Wire wireType)
        {

            // This gets the description text of the RTDSensorTypeList value, and the string
            // overload then formats the command.
            string sensorNameString = EnumDescription.GetEnumDescription(sensorName);
            return CreateSetRTDChannelProfileCommand(channel, sensorNameString, sn, wireType);
            
        }

        public string CreateSetRTDChannelProfileCommand(ChannelEnum channel, string sensorName, string sn, Wire wireType)
        {
            // The sensor name and serial number are both quoted, and the wire type is sent as its
            // integer value, not its enum name.
            string cmd = string.Format("SENSe:ELECtricity:RTDChannel{0} \"{1}\",\"{2}\",{3}", Convert.ToInt32(channel)
                                                                                            ,sensorName
                                                                                            ,sn,
                                                                                             Convert.ToInt32(wireType));            
            return cmd;
        }

        /// <summary>
        /// T02设置通道RTD热电阻参数
        /// </summary>
        /// <param name="channel">通道</param>
        /// <param name="sensorName">传感器名（如Pt100）</param>
        /// <param name="wireType">接线方式3为4线制,4为3线制,5为2线制</param>
        /// <param name="r0">传感器的零度阻值</param>
        public iResponse SetRTDChannelProfile(int channel, string sensorName, int wireType, double r0)
        {
            // This T02 form sends r0 before wireType, the reverse of the parameter order, and
            // applies no quoting. r0 uses invariant-culture formatting.
            string cmd = string.Format("SENSe:ELECtricity:RTDChannel:LRTD#{0} {1},{2},{3}",channel,sensorName,r0.ToString(System.Globalization.CultureInfo.InvariantCulture), wireType);

            // This T02 form targets the LRTD# keyword with the channel number after it, not the
            // RTDChannel<n> keyword used by the other overloads.
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取RTD通道状态
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public iResponse<RTDChannelInfo> GetRTDChannelProfile(ChannelEnum channel)
        {
            string cmd = string.Format("SENSe:ELECtricity:RTDChannel{0}?", Convert.ToInt32(channel));
            // The query uses the integer value of the ChannelEnum, the same way the setter does,
            // and the reply is parsed with ToRTDChannelInfo.
            AnalyseReturnValueHandler<RTDChannelInfo> handler = new AnalyseReturnValueHandler <RTDChannelInfo>(v => AnalyseReturnValue.ToRTDChannelInfo(v));
            return OnExecute(handler, cmd);
        }

        /// <summary>
        /// 设置通道电压类型
        /// </summary>
        /// <param name="channel">通道</param>
        /// <param name="type">测电压的类型</param>
        public iResponse SetVoltageChannelProfile(int channel,VoltageType type)
        {
            // The command comes from CreateSetVoltageChannelProfileCommand, which can also be
            // called on its own to get the string.
            string cmd = CreateSetVoltageChannelProfileCommand(channel, type);
            return OnExecuteCheckError(cmd);
        }

        public string CreateSetVoltageChannelProfileCommand(int channel, VoltageType type)
        {
            // The channel int is not checked against the two channels. The voltage type is sent as
            // its enum name.
            string cmd = string.Format("SENSe:ELECtricity:VOLTchannel{0} {1}", channel,type.ToString());            
            return cmd;

        }

        /// <summary>
        /// 查询设置通道电压类型
        /// </summary>
        /// <param name="channel">通道1/通道2</param>
        public iResponse<VoltageType> GetVoltageChannelProfile(int channel)
        {
            string cmd = string.Format("SENSe:ELECtricity:VOLTchannel{0}?", channel); 
            AnalyseReturnValueHandler<VoltageType> handler = new AnalyseReturnValueHandler<VoltageType>(v => AnalyseReturnValue.ToVoltageChannelInfo(v));
            // This uses the same explicit iPolicy arguments as GetControllingTemperatureStatus,
            // not the overload without a policy.
            iPolicy policy = new iPolicy(5000, 100, 1, Policy.Eof);
            return OnExecute(handler, policy, cmd);
        }

        /// <summary>
        /// 通道的开关量
        /// </summary>
        /// <param name="channel">1为通道1,2为通道2</param>
        /// <param name="type"> closed = 0,opened = 1,open = 2,close =3</param>
        public iResponse SetSwitchChannelProfile(int channel, TemperatureSwitchType type)
        {
            string cmd = CreateSetSwitchChannelProfileCommand(channel, type);
            return OnExecuteCheckError(cmd);
        }

        public string CreateSetSwitchChannelProfileCommand(int channel, TemperatureSwitchType type)
        {
            // type.ToString() writes the enum name, for example "opened", and not the numeric
            // values listed in the doc comment of SetSwitchChannelProfile.
            string cmd = string.Format("SENSe:ELECtricity:SWITchchannel{0} {1}", channel, type.ToString());
            return cmd;
        }
        /// <summary>
        /// T02查询通道的开关量
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public iResponse<TemperatureSwitchType> GetSwitchChannelProfile(int channel)
        {
            string cmd = string.Format("SENSe:ELECtricity:SWITchchannel{0}?", channel);
            // The reply is parsed with ToSwitchChannelInfo back into a TemperatureSwitchType.
            AnalyseReturnValueHandler<TemperatureSwitchType> handler = new AnalyseReturnValueHandler<TemperatureSwitchType>(v => AnalyseReturnValue.ToSwitchChannelInfo(v));
            return OnExecute(handler, cmd);
        }

        /// <summary>
        /// T02在此测量模式下，设置冷端的R0值（ITS-90，GB3F等情况下）        
        /// </summary>
        /// <param name="channel">通道</param>
        /// <param name="type">使用类型</param>
        /// <param name="password">密码</param>
        /// <param name="r0"></param>
        public iResponse SetCoolendChannelR0(ChannelEnum channel, TypeOfUse type, string password, double r0)
        {
            // The channel's integer value becomes part of the keyword after "R0_". The usage type
            // goes as its enum name, the password unquoted as given, and r0 through
            // iAnalyzer.DoubleToICString, not DataConverter.
            string cmd = string.Format("SENSe:ELECtricity:CJC:R0_{0} {1},{2},{3}",
            Convert.ToInt32(channel),
            type.ToString(),
            password, 
            Selbera.Comm.Data.Common.iAnalyzer.DoubleToICString(r0));
            

            return OnExecuteCheckError(cmd);
           
        }

        /// <summary>
        /// 从通道接口获取通道R0
        /// </summary>
        /// <returns></returns>
        public iResponse<Resistance> GetManufactor_ChAR0()
        {
            // This query has no channel suffix after "R0_", unlike the setter. The reply is parsed
            // with ToChannelAR0 into a single Resistance.
            string cmd = "SENSe:ELECtricity:CJC:R0_?";
            AnalyseReturnValueHandler<Resistance> handler = new AnalyseReturnValueHandler<Resistance>(v => AnalyseReturnValue.ToChannelAR0(v));
            return OnExecute(handler, cmd);
        }

        #endregion

    }
}
