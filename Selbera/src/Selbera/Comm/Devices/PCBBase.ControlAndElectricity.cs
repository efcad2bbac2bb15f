/*
 * Sends SCPI-style text commands to a PCB controller and turns its replies into typed results,
 * covering temperature control, the 24 V output, electrical and controller calibration, version
 * queries, error-queue reads and the device clock. Most setters format their arguments into one or
 * more commands and hand them to OnExecuteCheckError. Queries pass a command either to an Inner*
 * helper or to OnExecute with a lambda that splits the comma-separated reply and fills a result
 * object. Decimals go out through DataConverter.DoubleToICString, and temperature units travel as
 * GetUnitID codes. The 24 V setter reads the current state before it writes, and several
 * calibration setters build comma-joined lists and trim the trailing separator before sending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.iStorage;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.Standard;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Devices.PCB.Data.ControllerData;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Thermology;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// PCB设备
    /// </summary>
    public partial class PCBBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable, ISerialNumberModifiable,
                            IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable
    {
       
        #region 温度控制



        /// <summary>
        /// Sets the target temperature and gives the slew as a temperature rate. The slew is first
        /// converted into the target's unit, so both numbers share the unit ID in the third field.
        /// The flag 1 in the CONTrol command marks the fourth field as an absolute rate, and the
        /// rate is rounded to three decimals, so 0.12345 is sent as 0.123. The UNIT:TEMPerature
        /// command that follows uses the same unit ID.
        /// </summary>
        public iResponse SetTargetTemperature(Temperature t, Temperature slew)
        {
            Temperature temp = slew.ToUnit(t.Unit);
            String cmd = String.Format("SOURce:TEMPerature:STATus:CONTrol {0},{1},{2},{3}",
                                        DataConverter.DoubleToICString(t.Value, 7),
                                        GetUnitID(t.Unit), 1, DataConverter.DoubleToICString(Math.Round(temp.Value, 3)));
            String cmd1 = String.Format("UNIT:TEMPerature {0}", GetUnitID(t.Unit));
            return OnExecuteCheckError(cmd, cmd1);
        }
        /// <summary>
        /// Overload of the CONTrol command with the flag 0, which marks the fourth field as a slew
        /// percentage rather than a rate. The percentage is rounded to two decimals before
        /// formatting, so 12.345 is sent as 12.35. Unlike the other overload there is no unit
        /// conversion, because a percentage has no temperature unit.
        /// </summary>
        public iResponse SetTargetTemperature(Temperature t, double slewPercent)
        {
            String cmd = String.Format("SOURce:TEMPerature:STATus:CONTrol {0},{1},{2},{3}",
                                        DataConverter.DoubleToICString(t.Value, 7),
                                        GetUnitID(t.Unit), 0, DataConverter.DoubleToICString(Math.Round(slewPercent, 2)));
            String cmd1 = String.Format("UNIT:TEMPerature {0}", GetUnitID(t.Unit));
            return OnExecuteCheckError(cmd, cmd1);
 
        }
        /// <summary>
        /// 设置温区目标温度
        /// </summary>
        /// <param name="t">目标温度</param>
        /// <returns></returns>
        public iResponse SetTargetTemperature(Temperature t)
        {
            // Only the TARGet command is sent here, with no slew information, so whatever slew the
            // device already holds stays in effect. The value is formatted with 7 as the
            // DoubleToICString precision argument, the same as the CONTrol overloads above.
            String cmd = "SOURce:TEMPerature:TARGet " + DataConverter.DoubleToICString(t.Value, 7)+ "," + GetUnitID(t.Unit);
            String cmd1 = String.Format("UNIT:TEMPerature {0}", GetUnitID(t.Unit));
            return OnExecuteCheckError(cmd, cmd1);
        }

        /// <summary>
        /// 设置温区目标温度设定限制内
        /// </summary>
        /// <param name="t">目标温度</param>
        /// <param name="slew">温变率</param>
        /// <returns></returns>
        public iResponse SetTargetTemperatureWithinLimit(Temperature t, Temperature slew)
        {
            // Sends three commands in this order: target, slew and unit. The slew keeps its own
            // unit ID and is not converted to the target's unit, unlike the (Temperature,
            // Temperature) overload of SetTargetTemperature. The slew value uses precision 3 and
            // the target uses precision 7.
            String cmd = "SOURce:TEMPerature:TARGet " + DataConverter.DoubleToICString(t.Value, 7) + "," + GetUnitID(t.Unit);
            String cmd1 = String.Format("SOURce:TEMPerature:SLEW {0},{1}", DataConverter.DoubleToICString(slew.Value, 3), GetUnitID(slew.Unit));
            String cmd2 = String.Format("UNIT:TEMPerature {0}", GetUnitID(t.Unit));
            return OnExecuteCheckError(cmd,cmd1,cmd2);
        }
        /// <summary>
        /// Reads back the target set point. Reply parsing is done by InnerGetTemperature, the same
        /// helper that GetStability, GetControlDeviation and GetSlewrateValue use.
        /// </summary>
        public iResponse<Temperature> GetCurrentSetTemperature()
        {
            String cmd = "SOURce:TEMPerature:TARGet?";
            return InnerGetTemperature(cmd);
        }
        public iResponse<ControllingTemperatureState> GetControllingTemperatureStatus()
        {
            String cmd = "SOURce:TEMPerature:STATus?";
            // A reply that is not an integer after trimming maps to TEMPERATURE_STABILITY_FAIL
            // rather than to an error response. An integer with no matching enum member still
            // passes through as the raw cast value.
            return OnExecute<ControllingTemperatureState>( data =>
            {
                Int32 ret;
                if (Int32.TryParse(data.Trim(), out ret))
                {
                    return (ControllingTemperatureState)ret;
                }
                return ControllingTemperatureState.TEMPERATURE_STABILITY_FAIL;
            }, new iPolicy(5000, 100, 1, this.Policy.Eof), cmd);
        }
        public iResponse<ControllingTemperatureSettings> GetControllingTemperatureSettings()
        {
            String cmd = "SOURce:TEMPerature:OPTions?";
            return OnExecute<ControllingTemperatureSettings>(data =>
            {
                // The OPTions reply is read by fixed position, and it has the same eleven-field
                // order that SetControllingTemperatureSettings writes: unit, stability, stability
                // duration, control deviation, slew type, slew value, limit flag, lower limit,
                // upper limit, control method and air-valve state.
                String[] vs = data.Split(',');
                iResponse<ControllingTemperatureSettings> ret = new iResponse<ControllingTemperatureSettings>(new List<iResult>(), true,iErrorCode.Empty,new ControllingTemperatureSettings());
                ret.Result.Unit = TemperatureUnit.unknown;
                // Field 0 is compared against each unit's Name in unitMap. When no name matches,
                // the unit stays TemperatureUnit.unknown, and the deviation and numeric slew below
                // are then left unset because their guards check Unit.IsValid.
                foreach (Unit us in unitMap.Values)
                {
                    if (us.Name.Equals(vs[0]))
                    {
                        ret.Result.Unit = us;
                        break;
                    }
                }
                Temperature t;
                // The stability value, the duration and the control deviation are read only when
                // field 1 parses as a number. The deviation additionally needs a valid unit. The
                // local struct t is reused, so the deviation is written into the same Temperature
                // that was already copied into Stability.
                if (DataConverter.ICStringToDouble(vs[1], out t.Value))
                {
                    t.Unit = ret.Result.Unit;
                    ret.Result.Stability = t;
                    ret.Result.StabilityDurationTime = Convert.ToInt32(vs[2]);
                    if (ret.Result.Unit.IsValid)
                    {
                        if (DataConverter.ICStringToDouble(vs[3], out t.Value))
                        {
                            ret.Result.ControlDeviation = t;
                        }
                    }
                }
                // Field 4 chooses how field 5 is read. For PERCENT it becomes PercentOfSlewrate
                // and Slewrate is set to Empty. For any other type it becomes a Slewrate in the
                // settings unit, and then only when it parses and the unit is valid.
                ret.Result.SlewrateType = (SlewrateValueType)Convert.ToInt32(vs[4]);
                if (ret.Result.SlewrateType == SlewrateValueType.PERCENT)
                {
                    Double dbl;
                    if (DataConverter.ICStringToDouble(vs[5], out dbl))
                    {
                        ret.Result.PercentOfSlewrate = dbl;
                    }
                    ret.Result.Slewrate = Temperature.Empty;
                }
                else
                {
                    Double vslew;
                    ret.Result.Slewrate = Temperature.Empty;
                    if (DataConverter.ICStringToDouble(vs[5], out vslew) && ret.Result.Unit.IsValid)
                    {
                        // Temperature is a value type, so the copy is modified and then assigned
                        // back to the property, because the fields of a value returned by a
                        // property cannot be set directly.
                        Temperature rslew = ret.Result.Slewrate;
                        rslew.Value = vslew;
                        rslew.Unit = ret.Result.Unit;
                        ret.Result.Slewrate = rslew;
                    }
                }
                // Any limit flag other than the exact string "0" enables the set-point limit. For
                // example, fields 6 to 8 of "1,-40,150" give a range from -40 to 150 in the unit
                // parsed from field 0. When the flag is "0", fields 7 and 8 are ignored and the
                // range is Empty.
                ret.Result.EnabledSetPointLimit =  !vs[6].Equals("0");
                if (ret.Result.EnabledSetPointLimit)
                {
                    TemperatureRange tr;
                    Double tl, tu;
                    // The Boolean results of these two parses are not checked, so the range is
                    // built from whatever values the out parameters hold after each call.
                    DataConverter.ICStringToDouble(vs[7], out tl);
                    DataConverter.ICStringToDouble(vs[8], out tu);
                    tr = new TemperatureRange(tl, tu, ret.Result.Unit);
                    ret.Result.SetPointRange = tr;
                }
                else
                {
                    ret.Result.SetPointRange = TemperatureRange.Empty;
                }
                ret.Result.ControlMethod = (ControllingTemperatureMethod)Convert.ToInt32(vs[9]);
                // The air-valve state follows the same rule as the limit flag: true for anything
                // except "0".
                ret.Result.AirValueState = !vs[10].Equals("0");
                 
                return ret;
            }, cmd);
        }
        public iResponse SetControllingTemperatureSettings(ControllingTemperatureSettings settings)
        {
            // Writes the eleven fields in the order that GetControllingTemperatureSettings reads
            // them. Field 0 is the unit's GetUnitID code. Field 5 is the percentage or the slew
            // value, chosen by SlewrateType. When the limit is off, both bounds are sent as "0"
            // placeholders so that the field count stays fixed.
            String cmd = String.Format("SOURce:TEMPerature:OPTions {0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}",
                                                         GetUnitID(settings.Unit),
                                                         DataConverter.DoubleToICString(settings.Stability.Value, 7),
                                                         settings.StabilityDurationTime,
                                                         DataConverter.DoubleToICString(settings.ControlDeviation.Value, 7),
                                                         (Int32)settings.SlewrateType,
                                                         DataConverter.DoubleToICString((settings.SlewrateType == SlewrateValueType.PERCENT) ?
                                                            (settings.PercentOfSlewrate) : (settings.Slewrate.Value)),
                                                         (settings.EnabledSetPointLimit ? "1" : "0"),
                                                         (settings.EnabledSetPointLimit ? DataConverter.DoubleToICString(settings.SetPointRange.LowerValue, 7) : "0"),
                                                         (settings.EnabledSetPointLimit ? DataConverter.DoubleToICString(settings.SetPointRange.UpperValue, 7) : "0"),
                                                         (Int32)settings.ControlMethod,
                                                         settings.AirValueState?"1":"0"
                );
            return OnExecuteCheckError(cmd);
        }



        /// <summary>
        /// 设置温区控制稳定度
        /// </summary>
        /// <param name="t">稳定度</param>
        /// <returns></returns>
        public iResponse SetStability(Temperature t)
        {
              // Stability goes out with the value and the unit code as two comma-separated fields,
              // the same layout as the TARGet and TARTolerance commands.
              String cmd = "SOURce:TEMPerature:STABility "+DataConverter.DoubleToICString(t.Value, 7)+","+GetUnitID(t.Unit).ToString();
              return OnExecuteCheckError(cmd);
        }



        public iResponse<Temperature> GetStability()
        {
            String cmd = "SOURce:TEMPerature:STABility?";
            return InnerGetTemperature(cmd);
        }
        /// <summary>
        /// Reads the allowed stability range through InnerGetTemperatureRange, the helper shared by
        /// the deviation, slew and rated-control range queries.
        /// </summary>
        public iResponse<TemperatureRange> GetStabilityRange()
        {
            String cmd = "SOURce:TEMPerature:STABility:LIMit?";
            return InnerGetTemperatureRange(cmd);
        }


        /// <summary>
        /// 设置控制偏差
        /// </summary>
        /// <param name="t">偏差值</param>
        /// <returns></returns>
        public iResponse SetControlDeviation(Temperature t)
        {
            // The control deviation is written with the TARTolerance command, using the
            // value-then-unit-ID layout with precision 7.
            String  cmd= "SOURce:TEMPerature:TARTolerance "+DataConverter.DoubleToICString(t.Value, 7)+","+GetUnitID(t.Unit).ToString();
            return OnExecuteCheckError(cmd);
        }



        /// <summary>
        /// 查询指定输入端的偏差值
        /// </summary>
        /// <returns></returns>
        public iResponse<Temperature> GetControlDeviation()
        {
            String cmd = "SOURce:TEMPerature:TARTolerance?";
            return InnerGetTemperature(cmd);
        }

        /// <summary>
        /// 查询温度控制偏离范围
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureRange> GetControlDeviationRange()
        {
            String cmd = "SOURce:TEMPerature:TARTolerance:LIMit?";
            return InnerGetTemperatureRange(cmd);
        }

        /// <summary>
        /// 设置温度温变率数值法
        /// </summary>
        /// <param name="t">温变率</param>
        /// <returns></returns>
        public iResponse SetSlewrateValue(Temperature t)
        {
            // Setting an absolute slew through the SLEW command uses precision 3, which matches
            // the slew field in SetTargetTemperatureWithinLimit.
            String cmd = "SOURce:TEMPerature:SLEW "+DataConverter.DoubleToICString(t.Value,3)+","+GetUnitID(t.Unit).ToString();
            return  OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 温度温变率百分比法
        /// </summary>
        /// <param name="percent"></param>
        /// <returns></returns>
        public iResponse SetSlewratePercent(Double percent)
        {
             // The percentage is formatted with precision 2, the same as the percent overload of
             // SetTargetTemperature.
             String cmd="SOURce:TEMPerature:PERSlew  "+DataConverter.DoubleToICString(percent,2);
             return OnExecuteCheckError(cmd);
        }




        /// <summary>
        /// 查询温度温变率数值法
        /// </summary>
        /// <returns></returns>
        public iResponse<Temperature> GetSlewrateValue()
        {
            String cmd = "SOURce:TEMPerature:SLEW?";
            return InnerGetTemperature(cmd);
        }

        /// <summary>
        /// 查询温度温变率百分比法
        /// </summary>
        /// <returns></returns>
        public iResponse<Double> GetSlewratePercent()
        {
            // The percentage is read back as a plain double through InnerGetDouble, with no unit
            // attached.
            String cmd = "SOURce:TEMPerature:PERSlew?";
            return InnerGetDouble(cmd);
        }


        /// <summary>
        /// 指定输入端温度设置温变率范围
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureRange> GetSlewrateValueRange()
        {
            String cmd = "SOURce:TEMPerature:SLEW:LIMit?";
            return InnerGetTemperatureRange(cmd);
        }


        /// <summary>
        /// 查询指定通道温控温设置范围
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureRange> GetTemperatureCSetRange()
        {
            String cmd = "SOURce:TEMPerature:SETPoints:LIMit?";
            // The reply to this query is discarded by the lambda, which returns
            // TemperatureRange.Empty in every case.
            return OnExecute<TemperatureRange>((string data) =>
            {
                return TemperatureRange.Empty;
            }, cmd);
        }

        /// <summary>
        /// 查询指定通道温控额定控制范围
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureRange> GetRatedControlRange()
        {
            String cmd = "SOURce:TEMPerature:CLIMit?";
            return InnerGetTemperatureRange(cmd);
        }
        /// <summary>
        /// 查询指定通道温控温设置范围是否具有效性范围
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public iResponse<Boolean> GetSetTemperatureRange(out TemperatureRange range)
        {
            // Unlike the range queries above, this one parses the SLIMit reply itself so that it
            // can return both the validity flag and the range.
            String commandStr = "SOURce:TEMPerature:SLIMit?";
            // The out parameter is set first, so callers always receive Empty when the query fails
            // or the reply is too short.
            range = TemperatureRange.Empty;
            iResponse<String> res= OnExecute(commandStr);
            if (!res.IsCorrect)
                return new iResponse<Boolean>(res.Content, res.ErrorCode);
            String[] vs = res.Result.Split(',');
            // At least four fields are needed: a validity flag, then lower bound, upper bound and
            // unit ID. A shorter reply returns Fault2003 and keeps the reply content for
            // diagnosis.
            if (vs.Length < 4)
                return new iResponse<Boolean>(res.Content, iErrorCode.Fault2003);
            iResponse<Boolean> done = new iResponse<Boolean>(res.Content,true,iErrorCode.Empty,true);
            // The Boolean result is true only when field 0 is exactly "1". The response is marked
            // correct even when the range fields below fail to parse.
            done.Result = vs[0].Equals("1");
            String[] vs1 = new String[3];
            Array.Copy(vs, 1, vs1, 0, 3);
            Unit unit = TemperatureUnit.unknown;
            // The range is filled only when field 3 resolves to a known unit ID and both bounds
            // parse. For example, "1,-40,150,<id>" gives true and the range -40 to 150. With an
            // unknown ID the result is still true but the range stays Empty.
            if (GetUnitByID(vs1[2], out unit))
            {
                Double td1, td2;
                if (DataConverter.ICStringToDouble(vs1[0], out td1) && DataConverter.ICStringToDouble(vs1[1], out td2))
                {
                    range = new TemperatureRange(td1, td2, unit);
                }
            }
            return done;
        }

        /// <summary>
        /// 查询温度可执行的进、降、恒温状态
        /// </summary>
        /// <returns></returns>
        public iResponse<ControllingTemperatureSettings> GetTemperatureRuningState()
        {
            String cmd = "SOURce:TEMPerature:CONFig?";
            return OnExecute<ControllingTemperatureSettings>(data =>
            {
                ControllingTemperatureSettings cts=new ControllingTemperatureSettings();
                // The CONFig reply is read as a string of flag characters by position: character 0
                // is heating, 1 is cooling and 2 is holding. For example, "101" gives up true,
                // down false and adjustment true. A reply shorter than three characters raises an
                // IndexOutOfRangeException inside the lambda.
                cts.TemperatureUp = (data[0]=='1');
                cts.TemperatureDown = (data[1] == '1');
                cts.TemperatureAdjustement =(data[2] == '1');
                // Only the three switch flags are set. The other members of the new settings
                // object keep their default values.
                return Response(cts);
            }, cmd);
        }
        public iResponse SetTemperatureRuningState(TemperatureSwitchType config)
        {
            // String.Format writes the enum through its default ToString, which gives the member
            // name rather than its numeric value.
            String cmd = String.Format("SOURce:TEMPerature:CONFig {0}",config);
            return OnExecuteCheckError(cmd);

        }

        /// <summary>
        /// 查询防冲风闸门状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetAntiWindState()
        {
            String strCmd = "SOURce:TEMPerature:AIRVALvesate?";
            return InnerGetOpenCloseState(strCmd);
        }


        /// <summary>
        /// 设置防冲风闸门状态
        /// </summary>
        /// <param name="switchState"></param>
        /// <returns></returns>
        public iResponse SetAntiWindState(OpenCloseState switchState)
        {
            // Only Open sends "1". Every other OpenCloseState value, including any not named here,
            // sends "0".
            String sendstr = "0";
            if (switchState == OpenCloseState.Open)
                sendstr = "1";
            String cmd = String.Format("SOURce:TEMPerature:AIRVALvesate {0}", sendstr);
            return OnExecuteCheckError(cmd);
        }


        /// <summary>
        /// 查询PID各参数
        /// </summary>
        /// <returns></returns>
        public iResponse<String> GetControlParameters()
        {
            String strCmd = "SOURce:TEMPerature:CONParams?";
            // InnerGetString returns the PID parameter reply as raw text, with no splitting into
            // separate values.
            return InnerGetString(strCmd);
        }


        /// <summary>
        /// 设置PID各参数
        /// </summary>
        /// <param name="damping"></param>
        /// <param name="timeConst"></param>
        /// <param name="kkp"></param>
        /// <param name="kti"></param>
        /// <param name="ktd"></param>
        /// <param name="ktf"></param>
        /// <returns></returns>
        public iResponse<String> SetControlParameters(String damping, 
                                                                           String timeConst, 
                                                                           String kkp, 
                                                                           String kti, 
                                                                           String ktd,
                                                                           String ktf)
        {
            // The six parameters are inserted verbatim without numeric formatting, so callers must
            // already supply them in the device's number format.
            String commandStr = String.Format("SOURce:TEMPerature:CONParams {0},{1},{2},{3},{4},{5}",
                                                damping, timeConst, kkp, kti, ktd, ktf);
            // The set command goes through InnerGetString rather than OnExecuteCheckError, so the
            // caller receives the device's text reply instead of an error check.
            return InnerGetString(commandStr);
        }
       /// <summary>
     /// 设置24V输出状态
     /// </summary>
     /// <param name="state"></param>
     /// <returns></returns>
       public iResponse Set24VState(Power24VState state)
       {
           List<iResult> results = new List<iResult>();
           String s;
           // The state is read before writing. If the device already reports the requested state,
           // that correct response is returned and no command is sent. A Fault3003 (wrong state)
           // or a failed read both fall through to the write.
           if (state == Power24VState.Open)
           {
               iResponse b = Is24VOpen();
               if (b.IsCorrect)
                   return b;
               s = "1";
               results.AddRange(b.Content);
           }
           else if (state == Power24VState.Close)
           {
               iResponse b = Is24VClose();
               if (b.IsCorrect)
                   return b;
               s = "0";
               results.AddRange(b.Content);
           }
           else
           {
               // Any Power24VState other than Open or Close returns Fault4000 without contacting
               // the device.
               return new iResponse(results, iErrorCode.Fault4000);
           }
           String str = "OUTPut:24V:STATe " + s;
           // The returned result comes from this write only. The state read earlier affects only
           // whether the write happens.
           return OnExecuteCheckError(str);
       }
     /// <summary>
     /// 开启24V
     /// </summary>
     /// <returns></returns>
       public iResponse Open24V()
       {
           return Set24VState(Power24VState.Open);
       }
       /// <summary>
       /// 关闭24V
       /// </summary>
       /// <returns></returns>
       public iResponse Close24V()
       {
           return Set24VState(Power24VState.Close);
       }

       public iResponse<Power24VState> Get24VState()
       {
           String str = "OUTPut:24V:STATe?";
           return base.OnExecute( (string m)=>
           {
               // The reply is converted with Convert.ToInt32 and cast to Power24VState without a
               // range check, so an unlisted number becomes an unnamed enum value.
               return (Power24VState)Convert.ToInt32(m);
           }, str);
       }
       /// <summary>
       /// Returns a correct response only when the device reports Open. A readable but different
       /// state gives Fault3003, and a failed read passes its own error code through. Set24VState
       /// relies on this three-way split.
       /// </summary>
       public iResponse Is24VOpen()
       {
           iResponse<Power24VState> data = Get24VState();
           if (data.IsCorrect)
           {
               if(data.Result==Power24VState.Open)
               return new iResponse(data.Content);
               return new iResponse(data.Content,iErrorCode.Fault3003);
           }
           else
           {
               return new iResponse(data.Content, data.ErrorCode);
           }
       }
       /// <summary>
       /// Mirror of Is24VOpen for the Close state, with the same Fault3003 and error pass-through
       /// rules.
       /// </summary>
       public iResponse Is24VClose()
       {
           iResponse<Power24VState> data =Get24VState();
           if (data.IsCorrect)
           {
               if (data.Result ==Power24VState.Close)
                   return new iResponse(data.Content);
               return new iResponse(data.Content, iErrorCode.Fault3003);
           }
           else
           {
               return new iResponse(data.Content,data.ErrorCode);
           }
       }
        #endregion

        #region 电能质量(电参数)
        /// <summary>
        /// 设置采集数据的类型
        /// </summary>
        /// <param name="category"></param>
        public iResponse SetEleCategory( Byte category=1)
        {
            // Categories above 2 are replaced by the default 1, so only 0, 1 and 2 reach the
            // device; for example, 5 is sent as 1. The command goes through OnExecute, so the
            // reply is not error-checked the way the OnExecuteCheckError setters are.
            if (category > 2)
            {
                category =1;
            }
            String commandStr = String.Format("DIAGnostic:ELECtricity:CATegory {0}",category);
            return OnExecute(commandStr);
        }

        public iResponse<Byte> GetEleCategory()
        {
            String commandStr = "DIAGnostic:ELECtricity:CATegory?";
            return OnExecute((string data) =>
            {
                // Convert.ToByte is applied to the untrimmed reply text.
                return Convert.ToByte(data);
            }, commandStr);
        }

        /// <summary>
        /// 读号通道电参数
        /// </summary>
        /// <param name="channel">通道号(1-8)</param>
        /// <returns></returns>
        public iResponse<ChannelData> GetChannelData(Int32 channel)
        {
            // The channel number is appended directly to ELECtricity, so channel 3 queries
            // ELECtricity3?. The value is not range-checked here.
            String strCmd = String.Format("MEASure:SCALar:ELECtricity{0}?", channel);
            return OnExecute<ChannelData>(data =>
            {
                // Every comma-separated field is passed to ChannelData.Parse, which decides how
                // the fields map to channel values.
                return ChannelData.Parse(data.Split(','));
            }, strCmd);
        }

        public iResponse<Temperature> GetChATCTemperature()
        {
            // Uses the same channel-1 ELECtricity query as GetChannelData(1), but keeps only the
            // second comma-separated field and reports it in Celsius.
            String cmd = "MEASure:SCALar:ELECtricity1?";
            return OnExecute(
                    data =>
                    {
                        data = data.Split(',')[1];
                        Double tempValue;
                        // A second field that does not parse returns Fault2001 instead of a
                        // temperature. No unit is read from the reply, because Celsius is fixed in
                        // the code.
                        if (DataConverter.ICStringToDouble(data.Trim(), out tempValue))
                        {
                            Temperature t;
                            t.Value = tempValue;
                            t.Unit = TemperatureUnit.Celsius;
                            return Response(t);
                        }
                        else
                        {
                            return ResponseFault<Temperature>(iErrorCode.Fault2001);
                        }
                    }, cmd);
        }

        public iResponse<Temperature> GetChBTCTemperature()
        {
            // Identical to GetChATCTemperature except that it queries channel 2.
            String cmd = "MEASure:SCALar:ELECtricity2?";
            return OnExecute(
                    data =>
                    {
                        data = data.Split(',')[1];
                        Double tempValue;
                        if (DataConverter.ICStringToDouble(data.Trim(), out tempValue))
                        {
                            Temperature t;
                            t.Value = tempValue;
                            t.Unit = TemperatureUnit.Celsius;
                            return Response(t);
                        }
                        else
                        {
                            return ResponseFault<Temperature>(iErrorCode.Fault2001);
                        }
                    }, cmd);
        }
        /// <summary>
        /// 读取硬件的电气校准数据
        /// </summary>
        /// <param name="type">硬件使用类型</param>
        /// <param name="passWord">密码</param>
        /// <param name="itemID">校准项</param>
        /// <returns></returns>
        public iResponse<ManufacturerElectricityCalibrationData> GetElectricalCalibrationData(TypeOfUse type,String passWord,TestProjectCode itemID)
        {
            // The TypeOfUse value is inserted by its enum name and the test item by its integer
            // value. The password is inserted as given.
            String cmd = String.Format("CALibration:ELECtricity:DATA? {0},{1},{2}", type, passWord, Convert.ToInt32(itemID));
            return OnExecute(
                m =>
                {
                    String[] mm = m.Split(',');
                    ManufacturerElectricityCalibrationData data = new ManufacturerElectricityCalibrationData();

                    // The seventh comma-separated field is split on double quotes. Piece 1 (the
                    // first quoted text) becomes the point list, and piece 3 (the second quoted
                    // text) becomes the value list, each split on commas.
                    String[] ms = mm[6].Split(new Char[] { '"' });
                    data.AddRange(ms[1].Split(','));
                    data.AddValueRange(ms[3].Split(new Char[] { ',' }));

                    return new iResponse<ManufacturerElectricityCalibrationData>(new List<iResult>(), true, iErrorCode.Empty, data);

                }, cmd);
        }



        /// <summary>
        /// 设置硬件的电气校准数据
        /// </summary>
        /// <param name="type">硬件使用类型</param>
        /// <param name="passWord">密码</param>
        /// <param name="data">校准数据</param>
        /// <returns></returns>
        public iResponse SetElectricalCalibrationData(TypeOfUse type, String passWord, ManufacturerElectricityCalibrationData data)
        {
            // Points and values are built as two parallel comma-joined lists in
            // StandardCalibrations order, so the entry at each index in one list belongs with the
            // same index in the other.
            StringBuilder  ids = new StringBuilder();
            foreach( StandardCalibration ls in data.StandardCalibrations)
            {
                ids.Append(DataConverter.DoubleToICString(ls.point)+",");
            }
            // Drops the trailing comma, so n points give n-1 separators; for example, points 0 and
            // 10 become "0,10".
            ids.Remove(ids.Length-1,1);

            StringBuilder  values = new StringBuilder();
            foreach (StandardCalibration vs in data.StandardCalibrations)
            {
                values.Append(DataConverter.DoubleToICString(vs.value) + ",");
            }
            values.Remove(values.Length - 1,1);
            // Field 0 is "Manufactor" only for TypeOfUse.Manufactor and "User" for every other
            // value. The two lists are wrapped in double quotes so their inner commas stay inside
            // one field, and the date follows as three numeric fields.
            String cmd = String.Format("CALibration:ElECtricity:DATA {0},{1},{2},{3},{4},\"{5}\",\"{6}\",{7},{8},{9}",
                                        (type == TypeOfUse.Manufactor) ? "Manufactor" : "User",
                                        passWord,
                                        Convert.ToInt32(data.ProjectID),
                                        data.NowProjectUnit.Value,
                                        data.CalibrationCount,
                                        ids,
                                        values,
                                        data.Date.Year,
                                        data.Date.Month,
                                        data.Date.Day);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 通道温场控制参考通道绝对校准
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public iResponse SetRefCalibrationData(ControllerRefCalData data)
        {
            StringBuilder cmd = new StringBuilder();
            // The header holds fixed fields that are sent unchanged on every call. Only the count,
            // the two lists and the date vary with the data.
            cmd.Append("CALibration:CONTroller:DATA:INDication:ABSolute Manufactor,3721,1001,");
            // Layout after the header: count, quoted reference list, quoted internal list, then
            // year, month and day. For example, two points give `2,"r1,r2","t1,t2",Y,M,D`, where
            // r1 and r2 are TRefList values and t1 and t2 are TintList values.
            cmd.Append(data.CalPointCount.ToString()+",\"");
            for (int i = 0; i < data.TRefList.Count; i++)
            {
                cmd.Append(DataConverter.DoubleToICString(data.TRefList[i])+",");
            }
            // Each Remove drops the comma after the last list element. With an empty list it would
            // instead remove the opening quote that was just appended.
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append("\",\"");
            for (int j = 0; j < data.TintList.Count; j++)
            {
                cmd.Append(DataConverter.DoubleToICString(data.TintList[j])+",");
            }
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append("\",");
            cmd.Append(data.CalDate.Year.ToString()+",");
            cmd.Append(data.CalDate.Month.ToString()+",");
            cmd.Append(data.CalDate.Day.ToString());
            return OnExecuteCheckError(cmd.ToString());
        }

        /// <summary>
        /// 设置再生器校准
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public iResponse SetSelfCalibrationData(ControllerRefCalData data)
        {
            StringBuilder cmd = new StringBuilder();
            // Uses the same count, list and date layout as SetRefCalibrationData, but with a
            // different command path and a header that has no leading Manufactor field.
            cmd.Append("CALibration:CONTroller:DATA:FACTorsecondorder:INDication:ABSolute 3721,1001,");
            cmd.Append(data.CalPointCount.ToString()+",\"");
            for (int i = 0; i < data.TRefList.Count; i++)
            {
                cmd.Append(DataConverter.DoubleToICString(data.TRefList[i])+",");
            }
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append("\",\"");
            for (int j = 0; j < data.TintList.Count; j++)
            {
                cmd.Append(DataConverter.DoubleToICString(data.TintList[j])+",");
            }
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append("\",");
            cmd.Append(data.CalDate.Year.ToString()+",");
            cmd.Append(data.CalDate.Month.ToString()+",");
            cmd.Append(data.CalDate.Day.ToString());
            return OnExecuteCheckError(cmd.ToString());
        }
         
        /// <summary>
        /// 通道温场控制环境温度校准
        /// </summary>
        /// <returns></returns>
        public iResponse<String> SetTemperatureCalibrationData()
        {
            String commandStr = "CALibration:CONTroller:DATA:EXTemp 3721|123456,<unitId>,<count>,<calpoints>,<actuals>,<year>,<month>,<day>,<amTemp>";
            return InnerGetString(commandStr);
        }

        /// <summary>
        /// 读取现场校准的数据
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public iResponse<CalibrationElectricityData> GetTemperatureFieldCalibrationData(String password)
        {
            String cmd = String.Format("CALibration:CONTroller:DATA:FIELd? {0}", password);
            // Expected reply layout with count n in field 1: points in fields 2 to n+1, values in
            // n+2 to 2n+1, then year, month, day, Temp, OptHeight and Kh. For example, with n = 2
            // the date is in fields 6 to 8 and Kh is in field 11. Field 0 is not read.
            return OnExecute<CalibrationElectricityData>(m =>
            {
               
                String[] mm = m.Split(',');
                CalibrationElectricityData data = new CalibrationElectricityData();
                // The list is cleared before filling, so the result holds only the pairs from this
                // reply, whatever the constructor put there.
                data.StandardCalibrations.Clear();
                Int32 count = Convert.ToInt32(mm[1]);
                List<Double> p = new List<Double>();
                for (int i = 0; i < count; i++)
                {
                    p.Add(Convert.ToDouble(mm[2 + i]));
                }
                List<Double> v = new List<Double>();
                for (int j = 0; j < count; j++)
                {
                    v.Add(Convert.ToDouble(mm[2 + count + j]));
                }
                // Pairs the two parallel lists back into StandardCalibration entries, point i with
                // value i.
                for (int i = 0; i < count; i++)
                {
                    StandardCalibration vc = new StandardCalibration();
                    vc.point = p[i];
                    vc.value = v[i];
                    data.StandardCalibrations.Add(vc);
                }
                data.CalibrationCount = count;
                DateTime date = new DateTime(
                                            Convert.ToInt32(mm[2 + count * 2 + 0]),
                                            Convert.ToInt32(mm[2 + count * 2 + 1]),
                                            Convert.ToInt32(mm[2 + count * 2 + 2]));
                data.Date = date;
                data.Temp = DataConverter.ValueToDouble(mm[2 + count * 2 + 3]);
                data.OptHeight = DataConverter.ValueToDouble(mm[2 + count * 2 + 4]);
                data.Kh = DataConverter.ValueToDouble(mm[2 + count * 2 + 5]);
                return new iResponse<CalibrationElectricityData>(new List<iResult>(), true, iErrorCode.Empty, data);
            }, cmd);
        }


        /// <summary>
        /// 设置现场校准数据
        /// </summary>
        /// <param name="password"></param>
        /// <param name="setData"></param>
        /// <returns></returns>
        public iResponse SetTemperatureFieldCalibrationData(String password, CalibrationElectricityData setData)
        {
            String ids = String.Empty;
            String vals = String.Empty;

            // Both lists are built in one pass over StandardCalibrations. Each element's trailing
            // comma is then removed with Substring.
            foreach (StandardCalibration vs in setData.StandardCalibrations)
            {
                ids = ids + DataConverter.DoubleToICString(vs.point) + ",";
                vals = vals + DataConverter.DoubleToICString(vs.value) + ",";
            }
            ids = ids.Substring(0, ids.Length - 1);
            vals = vals.Substring(0, vals.Length - 1);
            // Sends the list length and CalibrationCount as two separate fields. The lists are not
            // quoted, so their entries occupy consecutive comma-separated fields, the same way
            // GetTemperatureFieldCalibrationData reads them back.
            String cmd = String.Format("CALibration:CONTroller:DATA:FIELd {0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}",
                                                password,
                                                setData.StandardCalibrations.Count,
                                                setData.CalibrationCount,
                                                ids,
                                                vals,
                                                setData.Date.Year,
                                                setData.Date.Month,
                                                setData.Date.Day,
                                                DataConverter.DoubleToICString(setData.Temp),
                                                DataConverter.DoubleToICString(setData.OptHeight),
                                                DataConverter.DoubleToICString(setData.Kh)
                                            );
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 还原出厂校准
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public iResponse TemperatureReturnFactory(Int32 channel)
        {
            // The channel number is sent as the only argument of the FRESet command.
            String cmd = String.Format("CALibration:CONTroller:FRESet {0}", channel);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 通道温场控制轴向均衡度校准
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public iResponse SetAxialCalibrationData(ControllerAxialCalData data)
        {
            StringBuilder cmd = new StringBuilder();
            // After the fixed header come Tair, the count, four quoted lists (set points, OL, OM,
            // OH) and the date. List items are written with each element's own ToString rather
            // than DataConverter.DoubleToICString.
            cmd.Append("CALibration:CONTroller:DATA:FIELd:ABSolute Manufactor,3721,1001,");
            cmd.Append(data.Tair.ToString() + ",");
            cmd.Append(data.CalPointCount.ToString()+",\"");
            for (int i = 0; i < data.SetPointList.Count; i++)
            {
                cmd.Append(data.SetPointList[i].ToString()+",");
            }
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append("\",\"");
            for (int j = 0; j < data.OLList.Count; j++)
            {
                cmd.Append(data.OLList[j].ToString()+",");
            }
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append("\",\"");
            for (int k = 0; k < data.OMList.Count; k++)
            {
                cmd.Append(data.OMList[k].ToString()+",");
            }
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append("\",\"");
            for (int l = 0; l < data.OHList.Count; l++)
            {
                cmd.Append(data.OHList[l].ToString()+",");
            }
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append("\",");
            cmd.Append(data.CalDate.Year.ToString()+",");
            cmd.Append(data.CalDate.Month.ToString()+",");
            cmd.Append(data.CalDate.Day.ToString());
            return OnExecuteCheckError(cmd.ToString());
        }
        #endregion

        #region 系统诊断


        /// <summary>
        /// 进行目标文件匹配
        /// </summary>
        /// <param name="version">目标文件</param>
        /// <returns></returns>
        public iResponse<iVersion> QueryVersionNumber(String version)
        {
            // The argument is wrapped in double quotes, so it goes to the device as one string
            // parameter. The fixed-name version queries below pass the same kind of quoted names.
            String commandStr = String.Format("SYSTem:VERSion? \"{0}\"", version);
            return InnerGetiVersion(commandStr);
        }

        /// <summary>
        /// 读取控制模块的主机软件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetiVersion_Controller()
        {
            // This method and GetVersion_Controller send the same query. One returns the parsed
            // iVersion and the other returns the raw reply text.
            String commandStr = "SYSTem:VERSion? \"CONTroller:FIRMware\"";
            return InnerGetiVersion(commandStr);
        }

        /// <summary>
        /// 读取控制模块的主机软件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<String> GetVersion_Controller()
        {
            String commandStr = "SYSTem:VERSion? \"CONTroller:FIRMware\"";
            return InnerGetString(commandStr);
        }
        /// <summary>
        /// 控制模块的硬件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetHardiVersion_Controller()
        {
            String commandStr = "SYSTem:VERSion? \"CONTroller:HARDware\"";
            return InnerGetiVersion(commandStr);
        }

        /// <summary>
        /// 控制模块的硬件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<String> GetHardVersion_Controller()
        {
            String commandStr = "SYSTem:VERSion? \"CONTroller:HARDware\"";
            return InnerGetString(commandStr);
        }
        /// <summary>
        /// 电量模块的主机软件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetiVersion_Electricity()
        {
            // The Electricity queries follow the same pairing as the Controller ones: the iVersion
            // form parses the reply and the String form returns it as text.
            String commandStr = "SYSTem:VERSion? \"ElECtricity:FIRMware\"";
            return InnerGetiVersion(commandStr);
        }

        /// <summary>
        /// 电量模块的主机软件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<String> GetVersion_Electricity()
        {
            String commandStr = "SYSTem:VERSion? \"ElECtricity:FIRMware\"";
            return InnerGetString(commandStr);
        }

        /// <summary>
        /// 电量模块的硬件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetHardiVersion_Electricity()
        {
            String commandStr = "SYSTem:VERSion? \"ElECtricity:HARDware\"";
            return InnerGetiVersion(commandStr);
        }
        /// <summary>
        /// 电量模块的硬件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<String> GetHardVersion_Electricity()
        {
            String commandStr = "SYSTem:VERSion? \"ElECtricity:HARDware\"";
            return InnerGetString(commandStr);
        }
        /// <summary>
        /// 主机操作软件的版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetiVersion_Application()
        {
            String commandStr = "SYSTem:VERSion? \"APPLication\"";
            return InnerGetiVersion(commandStr);
        }

        /// <summary>
        /// 主机操作软件的版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<String> GetDDLibVersion_P()
        {
            // Returns the raw version reply for the name DDLib-P, with no iVersion parsing.
            String strCmd = "SYSTem:VERSion? \"DDLib-P\"";
            return InnerGetString(strCmd);
        }

        /// <summary>
        /// 主机操作软件的版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<String> GetDDLibVersion_T()
        {
            String strCmd = "SYSTem:VERSion? \"DDLib-T\"";
            return InnerGetString(strCmd);
        }

        #endregion

        #region IResettable Members

        /// <summary>
        /// 复位设备:清除错误缓冲区
        /// </summary>
        /// <returns></returns>
        public  iResponse QueryAndDel()
        {
            List<iResult> results = new List<iResult>();
            // Sends one SYSTem:ERRor:NEXT? and wraps the single iResult in a response. Under SCPI,
            // each such query reads and removes one entry from the device's error queue, so one
            // call clears at most one error.
            iResult r = base.ExetuteNonQuery("SYSTem:ERRor:NEXT?");
            results.Add(r);
            return new iResponse(results);
            
        }


        #endregion
        #region iSystemDateTimeModifiable Members

        /// <summary>
        /// 查询系统始时间状态
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetSystemDate()
        {
            const String strCmd = "SYSTem:DATE?";
            return OnExecute(m =>
                {
                     String[] vs = m.Split(',');
                     // The date reply is read as year, month and day fields.
                     DateTime dt = new DateTime(Convert.ToInt32(vs[0]), Convert.ToInt32(vs[1]), Convert.ToInt32(vs[2]));
                     return Response(dt);
                }, strCmd);
        }


        /// <summary>
        /// 设置系统始时间
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public iResponse SetSystemDate(DateTime dateTime)
        {
            // Month and day are sent without leading zeros.
            String strDateTime = dateTime.Year.ToString() + "," + dateTime.Month + "," + dateTime.Day;
            String commandStr = "SYSTem:DATE " + strDateTime;
            return OnExecuteCheckError(commandStr);
        }




        /// <summary>
        /// 查询系统时间
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetSystemTime()
        {
            const String strCmd = "SYSTem:TIME?";
            return OnExecute(m =>
                {
                    String[] vs = m.Split(',');
                    // The default 1900-01-01 date is only a carrier for the time of day. A reply
                    // with missing fields, non-numeric fields or out-of-range values is caught
                    // below and returned as Fault2001. For example, "13,5,7" gives 13:05:07 on
                    // that carrier date.
                    DateTime dt=new DateTime(1900,1,1);
                    try
                    {
                        dt = new DateTime(1900, 1, 1, Convert.ToInt32(vs[0]), Convert.ToInt32(vs[1]), Convert.ToInt32(vs[2]));
                    }
                    catch (Exception e)
                    {
                        return ResponseFault(dt, iErrorCode.Fault2001);
                    }
                    return Response(dt);
                }, strCmd);

        }
       

        /// <summary>
        /// 设置系统始时间
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public iResponse SetSystemTime(DateTime dateTime)
        {
            // Sends hour, minute and second as unpadded numbers; for example, 9:05:07 is sent as
            // "9,5,7". The date part of the argument is ignored.
            String strDateTime = dateTime.Hour.ToString() + "," + dateTime.Minute + "," + dateTime.Second;
            String commandStr = "SYSTem:TIME " + strDateTime;
            return OnExecuteCheckError(commandStr);

        }



  

        /// <summary>
        /// 设置生成日期
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public iResponse SetManufactureDate(DateTime dateTime)
        {
            // The manufacture date uses dashes rather than commas, because it is sent as one field
            // after the MfrDate key. GetManufactureDate splits on the same dash.
            String strDateTime = dateTime.Year.ToString() + "-" + dateTime.Month + "-" + dateTime.Day;
            String commandStr = "DIAGnostic:HOST MfrDate," + strDateTime;
            return OnExecuteCheckError(commandStr);

        }

        public iResponse<DateTime> GetManufactureDate()
        {
            const String str = "DIAGnostic:HOST? MfrDate";
            return OnExecute(m =>
                {
                    // Parses year-month-day in the dashed form that SetManufactureDate writes.
                    String[] vs = m.Split('-');
                    DateTime dt = new DateTime(Convert.ToInt32(vs[0]), Convert.ToInt32(vs[1]), Convert.ToInt32(vs[2]));
                    return Response(dt);
                }, str);

        }
      
        

        /// <summary>
        /// 读取系统时间和日期
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetSystemDateTime()
        {
            const String commandDate = "SYSTem:DATE?";
            const String commandTime = "SYSTem:TIME?";
            return OnExecute(m =>
                {
                    // Both the date and the time query are issued, and the parser expects six
                    // comma-separated fields: year, month and day, then hour, minute and second.
                    String[] vs = m.Split(',');
                    DateTime dt = new DateTime(Convert.ToInt32(vs[0]), Convert.ToInt32(vs[1]), Convert.ToInt32(vs[2]), 
                                                                Convert.ToInt32(vs[3]), Convert.ToInt32(vs[4]), Convert.ToInt32(vs[5]));
                    return Response(dt);
                },2, commandDate, commandTime);
            }


        public iResponse SetSystemDateTime(DateTime dateTime)
        {
            // The whole DateTime goes in one quoted string, year-month-day 24-hour whatever the culture,
            // unlike SetSystemDate and SetSystemTime, which send numeric fields.
            String cmd = "SYSTem:RTC \"" + dateTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "\"";
            return OnExecuteCheckError(cmd);
        }


        #endregion
    }
}
