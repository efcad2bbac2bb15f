/*
 * Wraps the controller's SCPI-style text commands in typed methods for HART access, auto-step
 * settings, power-rail and battery diagnostics, valve and beeper control, and self-tests. Each
 * method builds one command string and hands it to the base class's OnExecute or
 * OnExecuteCheckError. For queries, it also passes a lambda that turns the raw reply into a value.
 * Many getters send the same diagnostic query and differ only in which comma-separated field they
 * read, so each call costs its own round trip to the device. The HART pass-through methods
 * Base64-encode a HartParser request frame, forward it inside quotes, and decode the quoted Base64
 * reply. Polling supplies the HartIdentifier that the other HART pass-through calls are built
 * around.
 */
using System;
using System.Collections.Generic;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Atmosphere;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.HPC;
using Selbera.Comm.Devices.Data;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.HartProtocal;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using System.Threading;
using Selbera.Comm.Data.DPS;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 这是是大气压力测量计的基类
    /// </summary>
    public partial class HPCBase : SCPI_ECHO_BaseDevice,
        IResettable,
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
        IMeasureItemChangable_mA,
        IMeasureItemChangable_V,
        IMeasureItemChangable_Switch,
        IMeasureValueReadable,
        I24VStateChangable
    {
        #region 新的获取硬件实时amp,volt值，注意由于echo机槽，完全禁用了原来的方法
        /// <summary>
        /// 获取HPC硬件实时值，
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>

        public iResponse<ValueAndUnit> GetHartDeviceProcessInfo(Selbera.Comm.Data.HPC.HartProcessItem item)
        {
            // UnKnown is rejected before any I/O: the caller gets an empty result list with
            // Fault4000, and the device is never queried.
            if (item == Selbera.Comm.Data.HPC.HartProcessItem.UnKnown) return new iResponse<ValueAndUnit>(new List<iResult>(), iErrorCode.Fault4000);

            // ECHO-capable devices take the wanted item as a query argument, so one request is
            // enough. Other devices report only their currently selected process item, so that
            // selection may have to be changed first.
            if (this.IsSupportECHO)
            {
                // Turns the reply into a ValueAndUnit. A reply that is not a whole integer is
                // parsed as a number, cast to Single, truncated to ushort and then multiplied by
                // 4096. For example, "2.5" becomes 2 and then "8192". A reply with no comma gets
                // "%" appended as its unit. For example, "8192" becomes the pair 8192 and "%". A
                // first field that does not parse as a double yields Vc.None with Unit.None
                // instead of an exception.
                Func<string, ValueAndUnit> func = (x) =>
                {
                    int temp;
                    if (!int.TryParse(x, out temp)) x = ((ushort)(Single)Convert.ToDouble(x, System.Globalization.CultureInfo.InvariantCulture) * 4096).ToString();
                    ValueAndUnit vau;
                    string[] strvalue = x.Split(',');
                    if (strvalue.Length == 1)  //百分比与毫安
                        strvalue = (x + "," + "%").Split(',');

                    double value;
                    // Parsing uses InvariantCulture and allows thousands separators, so "1,234"
                    // would only reach here as two fields, because the split on commas happens
                    // first.
                    if (!double.TryParse(strvalue[0], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out value))
                        vau = new ValueAndUnit(Vc.None, Unit.None);
                    else
                    {
                        vau = new ValueAndUnit(value, Unit.Parse(strvalue[1]));
                    }

                    return vau;
                };
                string param = "";
                // Percent is sent as the literal "%" argument. Every other item is sent by its
                // enum name.
                if (item == Selbera.Comm.Data.HPC.HartProcessItem.Percent) param = "%";
                else
                    param = item.ToString();
                string cmdstr = "HART:ONLDEVice:PROCess:VALue? " + param;
                // Uses a per-call iPolicy built from fixed numbers, but keeps this device's own
                // Eof setting.
                return OnExecute(func, new iPolicy(4000, 50, 1, this.Policy.Eof), new string[] { cmdstr });
            }
            else
            {
                // Reads which process item the device currently reports, so it can be switched
                // only when needed.
                iResponse<Selbera.Comm.Data.HPC.HartProcessItem> hartRes = GetHartDeviceProcess();
                if (!hartRes.IsCorrect)
                {
                    // A failed read is passed on with its content and error code, re-wrapped as a
                    // ValueAndUnit response with no value.
                    return new iResponse<ValueAndUnit>(hartRes.Content, hartRes.ErrorCode);
                }
                else
                {
                    // Switching happens only when the reported item differs from the requested
                    // one. When it is switched, the calling thread blocks for 2 seconds before the
                    // value is queried. Removing the sleep would let the query run right after the
                    // switch.
                    if (hartRes.Result != item)
                    {
                        iResponse setRes = SetHartDeviceProcess(item);
                        // If the switch fails, its content and error code are returned, and no
                        // value query is sent.
                        if (!setRes.IsCorrect) return new iResponse<ValueAndUnit>(setRes.Content, setRes.ErrorCode);
                        Thread.Sleep(2000);
                    }

                    Func<string, ValueAndUnit> func = (x) =>
                    {
                        int temp;
                        if (!int.TryParse(x, out temp)) x = ((ushort)(Single)Convert.ToDouble(x, System.Globalization.CultureInfo.InvariantCulture) * 4096).ToString();
                        ValueAndUnit vau;
                        string[] strvalue = x.Split(',');
                        // As in the ECHO path, a bare number with no unit gets "%" appended as its
                        // unit.
                        if (strvalue.Length == 1)  //百分比与毫安
                            strvalue = (x + "," + "%").Split(',');

                        double value;
                        if (!double.TryParse(strvalue[0], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out value))
                            vau = new ValueAndUnit(Vc.None, Unit.None);
                        else
                        {
                            vau = new ValueAndUnit(value, Unit.Parse(strvalue[1]));
                        }

                        return vau;
                    };
                    string cmdstr = "HART:ONLDEVice:PROCess:VALue?";
                    // AO, LoopCurrent and Percent need only the value query. Any other item also
                    // sends a unit-parameter query, using the extra count argument of OnExecute.
                    if (item == Selbera.Comm.Data.HPC.HartProcessItem.AO || item == Selbera.Comm.Data.HPC.HartProcessItem.LoopCurrent || item == Selbera.Comm.Data.HPC.HartProcessItem.Percent)
                    {
                        return OnExecute(func, new iPolicy(4000, 50, 1, this.Policy.Eof), new string[] { cmdstr });
                    }
                    else
                    {
                        // The parameter name is the item's enum name plus "Unit", wrapped in
                        // double quotes. For example, an item named Xyz produces "XyzUnit" with
                        // the quotes included.
                        string PARaeterVar = "\"" + item.ToString() + "Unit\"";
                        var cmdstrParameter = "HART:ONLDEVice:PARameter? " + PARaeterVar;
                        return OnExecute(func, new iPolicy(4000, 50, 1, this.Policy.Eof), 2, new string[] { cmdstr, cmdstrParameter });
                    }

                }
            }
        }
        #endregion

        #region 供上位代码使用的专用Hart命令集

        /// <summary>
        /// Sends the supply mode as its integer value. It returns true only when the call succeeds
        /// and the reply is exactly "1". A failed call or any other reply gives false, and no error
        /// code reaches the caller.
        /// </summary>
        public Boolean StartRemoteMode(PowerSupplyMode supplyMode)
        {
            iResponse<string> hartRes = this.OnExecute("DIAGnostic:HART:MODE" + " " + ((int)supplyMode).ToString());
            if (hartRes.IsCorrect && hartRes.Result == "1") return true;
            else return false;
          
        }

        /// <summary>
        /// Returns null when the call fails, when the reply lacks the "1," status prefix, or when
        /// nothing is parsed. Otherwise it returns whatever HartParser decodes from the polling
        /// reply frame.
        /// </summary>
        public HartIdentifier Polling()
        {
            HartIdentifier typ = null;

            // The polling frame needs no identifier, so a static builder is used. The other HART
            // pass-through methods need an identifier, such as the one this method returns.
            byte[] cmd = HartParser.CreateRequestBytesForPolling();
            // The binary frame is Base64-encoded so it can travel as a quoted string argument of
            // the FORWard command.
            string encoding = Convert.ToBase64String(cmd);
            iResponse<string> res = this.OnExecute("DIAGnostic:HART:FORWard" + " " + "\"" + encoding + "\"");
            // Only a correct, non-null response reaches Result.Split.
            if (res != null && res.IsCorrect)
            {
                // The reply is split on double quotes. For example, the reply 1,"AAEC" splits into
                // "1,", "AAEC" and an empty string. Field 0 holds the status and field 1 holds the
                // Base64 frame.
                string[] rsp = res.Result.Split('"');
                // Anything other than the exact prefix "1," is treated as a failed forward, and
                // null is returned without decoding.
                if (rsp[0] != "1,")
                {
                    return typ;
                }
                byte[] buf = Convert.FromBase64String(rsp[1]);
                typ = HartParser.ParseResponseFrameForPolling(buf);
            }

            return typ;
        }

        /// <summary>
        /// Returns null when the call fails or the status prefix is not "1,". Otherwise it returns
        /// what the parser writes to its out argument.
        /// </summary>
        public OutputInfo GetDeviceInfo(HartIdentifier identifier)
        {
            OutputInfo info = null;

            // The parser is bound to the given identifier, so the same instance both builds the
            // request and parses its reply.
            HartParser parser = new HartParser(identifier);
            byte[] cmd = parser.CreateRequestBytesForReadingOutputInfo();
            string encoding = Convert.ToBase64String(cmd);
            iResponse<string> res = this.OnExecute("DIAGnostic:HART:FORWard" + " " + "\"" + encoding + "\"");
            if (res.IsCorrect)
            {
                string[] rsp = res.Result.Split('"');
                if (rsp[0] != "1,")
                {
                    return info;
                }
                byte[] buf = Convert.FromBase64String(rsp[1]);
                parser.ParseResponseFrameForReadingOutputInfo(buf, 0, out info);
            }
            return info;
        }

        /// <summary>
        /// Uses the Common.HartProcessItem enum rather than the HPC one that
        /// GetHartDeviceProcessInfo takes. Every path that fails, and any item not handled below,
        /// returns PhysicalQuantity.Empty.
        /// </summary>
        public PhysicalQuantity GetHARTProcessValue(HartIdentifier identifier, Selbera.Comm.Data.Common.HartProcessItem item)
        {
            PhysicalQuantity pq = PhysicalQuantity.Empty;

            // Here UnKnown selects the primary process value. It is read through a pass-through
            // frame, and the unit code in the reply is turned into a Unit by Unit.Parse.
            if (item == Selbera.Comm.Data.Common.HartProcessItem.UnKnown) //UnKnown就是过程值
            {
                HartParser parser = new HartParser(identifier);
                byte[] cmd = parser.CreateRequestBytesForReadingPV();
                string encoding = Convert.ToBase64String(cmd);
                iResponse<string> res = this.OnExecute("DIAGnostic:HART:FORWard" + " " + "\"" + encoding + "\"");
                if (res.IsCorrect)
                {
                    string[] rsp = res.Result.Split('"');
                    if (rsp[0] != "1,")
                    {
                        return pq;
                    }
                    byte[] buf = Convert.FromBase64String(rsp[1]);
                    Single value; int unit;
                    // pq stays Empty when the parser reports that the frame could not be read.
                    if (parser.ParseResponseFrameForReadingPV(buf, 0, out value, out unit))
                    {
                        pq = new PhysicalQuantity(value, Unit.Parse(unit));
                    }
                }

            }
            else if (item == Selbera.Comm.Data.Common.HartProcessItem.Percent || item == Selbera.Comm.Data.Common.HartProcessItem.AO)
            {
                // Percent and AO share one request, whose reply carries both a current value and a
                // percent-of-range value. The requested item decides which of the two is kept.
                HartParser parser = new HartParser(identifier);
                byte[] cmd = parser.CreateRequestBytesForReadingCurrentPercentOfRange();
                string encoding = Convert.ToBase64String(cmd);
                iResponse<string> res = this.OnExecute("DIAGnostic:HART:FORWard" + " " + "\"" + encoding + "\"");
                if (res.IsCorrect)
                {
                    string[] rsp = res.Result.Split('"');
                    if (rsp[0] != "1,")
                    {
                        return pq;
                    }
                    byte[] buf = Convert.FromBase64String(rsp[1]);
                    Single value, percentValue;
                    if (parser.ParseResponseFrameForReadingCurrentPercentOfRange(buf, 0, out value, out percentValue))
                    {
                        // Percent takes the percent value with unit "%". AO takes the current
                        // value with unit "mA".
                        if (item == Selbera.Comm.Data.Common.HartProcessItem.Percent)
                        {
                            pq = new PhysicalQuantity(percentValue, Unit.Parse("%"));
                        }
                        else if (item == Selbera.Comm.Data.Common.HartProcessItem.AO)
                        {
                            pq = new PhysicalQuantity(value, Unit.Parse("mA"));
                        }
                    }
                }

            }
            else if (item == Selbera.Comm.Data.Common.HartProcessItem.LoopCurrent)
            {
                // LoopCurrent does not use a HART frame. It goes through the device's own
                // process-value query instead.
                iResponse<string> res = this.OnExecute("HART:ONLDEVice:PROCess:VALue? LoopCurrent");
                if (res.IsCorrect)
                {
                    // The reply is expected to be value,unit. For example, "12.3,mA" gives 12.3
                    // with unit mA. If the value does not parse, the result stays Empty.
                    string[] rsp = res.Result.Split(',');

                    Double value;
                    if (Double.TryParse(rsp[0], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out value))
                    {
                        pq = new PhysicalQuantity(value, Unit.Parse(rsp[1]));
                    }
                }
            }

            // Items other than UnKnown, Percent, AO and LoopCurrent fall through to here and
            // return Empty.
            return pq;
        }

        #endregion

        #region 自动速率相关

        /// <summary>
        /// 获取自动速率相关信息，注意此命令在新版本hpc取消了，改为分次获取，后续分次获取，应该继续坚持返回原始结构
        /// 
        /// </summary>
        public iResponse<AutoStepInfo> GetAutoStepInfo()
        {
            // One query returns all nine auto-step fields at once.
            string cmdstr = "SYSTem:CONTrol:ATUOstep?";
            // Expects at least nine comma-separated fields in a fixed order: low, up, unit code,
            // step mode, step point, step value, run type, stop time and loop count. A shorter or
            // non-numeric reply throws inside the lambda.
            Func<string, AutoStepInfo> func = (x) =>
            {
                AutoStepInfo info = new AutoStepInfo();
                string[] strvalue = x.Split(',');
                // Doubles are parsed with InvariantCulture, so a decimal point is expected. The
                // enum fields are cast directly from their integers, without any range check.
                info.Low = Convert.ToDouble(strvalue[0], System.Globalization.CultureInfo.InvariantCulture);
                info.Up = Convert.ToDouble(strvalue[1], System.Globalization.CultureInfo.InvariantCulture);
                info.Unit = (HPCPressureUnit)Convert.ToInt32(strvalue[2]);
                info.StepMode = (PressurizeMode)Convert.ToInt32(strvalue[3]);
                info.StepPoint = Convert.ToInt32(strvalue[4]);
                info.StepValue = Convert.ToDouble(strvalue[5], System.Globalization.CultureInfo.InvariantCulture);
                info.StepRunType = (PressurizeRunType)Convert.ToInt32(strvalue[6]);
                info.StopTime = Convert.ToInt32(strvalue[7]);
                info.LoopSum = Convert.ToInt32(strvalue[8]);
                return info;
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 设置自动加压信息,注意此命令在新版本hpc取消了，改为分次设置
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public iResponse SetAutoStepInfo(AutoStepInfo info)
        {
            // The nine fields are written as one quoted, comma-separated string, in the same order
            // that GetAutoStepInfo parses them back. The enum fields are written as their numbers.
            string cmdstr = "SYSTem:CONTrol:ATUOstep " + string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0},{1},{2},{3},{4},{5},{6},{7},{8}\""
                , info.Low, info.Up, (int)info.Unit, (int)info.StepMode, info.StepPoint, info.StepValue, (int)info.StepRunType,info.StopTime,info.LoopSum);
            // Sends the single packed command. No reply value is parsed; only the outcome is
            // returned.
            return OnExecuteCheckError(new string[] { cmdstr });
        }
        #endregion

        #region 电源检测相关：电压电流、温度等


        /// <summary>
        /// 得24V电源电压
        /// </summary>
        /// <returns></returns>

        public iResponse<double> GetPowerVoltage()
        {
            // Field 0 of the controller information reply is returned as-is. The getters below
            // send this same query and each reads a different field.
            string cmdstr = "DIAGnostic:CONTROLLer:INFomation?";
            Func<string, double> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                double value = Convert.ToDouble(strvalue[0], System.Globalization.CultureInfo.InvariantCulture);
                return value;
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 得8．8V电源电压
        /// </summary>
        /// <returns></returns>
        public iResponse<double> Get8_8VPowerVoltage()
        {
            // Reads field 1 of the same controller information reply.
            string cmdstr = "DIAGnostic:CONTROLLer:INFomation?";
            Func<string, double> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                double value = Convert.ToDouble(strvalue[1], System.Globalization.CultureInfo.InvariantCulture);
                return value;
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 得+8V电压电压
        /// </summary>
        /// <returns></returns>

        public iResponse<double> GetPlus8VPowerVoltage()
        {
            // Reads field 2 of the controller information reply.
            string cmdstr = "DIAGnostic:CONTROLLer:INFomation?";
            Func<string, double> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                double value = Convert.ToDouble(strvalue[2], System.Globalization.CultureInfo.InvariantCulture);
                return value;
            };
            return OnExecute(func, new string[] { cmdstr });
        }


        /// <summary>
        /// 得+5V电压电压
        /// </summary>
        /// <returns></returns>

        public iResponse<double> GetPlus5VPowerVoltage()
        {
            // Reads field 3 of the controller information reply.
            string cmdstr = "DIAGnostic:CONTROLLer:INFomation?";
            Func<string, double> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                double value = Convert.ToDouble(strvalue[3], System.Globalization.CultureInfo.InvariantCulture);
                return value;
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 得-5V电源电压
        /// </summary>
        /// <returns></returns>

        public iResponse<double> GetMinus5VPowerVoltage()
        {
            // Reads field 4 of the controller information reply.
            string cmdstr = "DIAGnostic:CONTROLLer:INFomation?";
            Func<string, double> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                double value = Convert.ToDouble(strvalue[4], System.Globalization.CultureInfo.InvariantCulture);
                return value;
            };
            return OnExecute(func, new string[] { cmdstr });
        }


        /// <summary>
        /// 获得马达电流
        /// </summary>
        /// <returns></returns>

        public iResponse<double> GetMotorCurrent()
        {
            // Field 10 is scaled by 1000. For example, a reply field of "0.25" returns 250.
            string cmdstr = "DIAGnostic:CONTROLLer:INFomation?";
            Func<string, double> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                double value = Convert.ToDouble(strvalue[10], System.Globalization.CultureInfo.InvariantCulture) * 1000;
                return value;
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 获得BMP280原始大气测量
        /// </summary>
        /// <returns></returns>

        public iResponse<double> GetBMP280_OriginalAtmosphere()
        {
            // Field 11 is scaled by 100. For example, "1013.2" returns 101320.
            string cmdstr = "DIAGnostic:CONTROLLer:INFomation?";
            Func<string, double> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                double value = Convert.ToDouble(strvalue[11], System.Globalization.CultureInfo.InvariantCulture) * 100;
                return value;
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 获得MPB280大气测量
        /// </summary>
        /// <returns></returns>

        public iResponse<double> GetBMP280_Atmosphere()
        {
            // Field 12 is scaled by 100 in the same way as field 11.
            string cmdstr = "DIAGnostic:CONTROLLer:INFomation?";
            Func<string, double> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                double value = Convert.ToDouble(strvalue[12], System.Globalization.CultureInfo.InvariantCulture) * 100;
                return value;
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 获得MPB280温度测量
        /// </summary>
        /// <returns></returns>

        public iResponse<double> GetBMP280_Temperature()
        {
            // Field 13 is returned unscaled.
            string cmdstr = "DIAGnostic:CONTROLLer:INFomation?";
            Func<string, double> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                double value = Convert.ToDouble(strvalue[13], System.Globalization.CultureInfo.InvariantCulture);
                return value;
            };
            return OnExecute(func, new string[] { cmdstr });
        }


        /// <summary>
        /// 获得单片机温度
        /// </summary>
        /// <returns></returns>

        public iResponse<double> GetMotor_Temperature()
        {
            // Field 14 is returned unscaled.
            string cmdstr = "DIAGnostic:CONTROLLer:INFomation?";
            Func<string, double> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                double value = Convert.ToDouble(strvalue[14], System.Globalization.CultureInfo.InvariantCulture);
                return value;
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 读取阀门状态，返回数值
        /// </summary>
        /// <returns></returns>

        public iResponse<int> GetValveStateValue()
        {
            // Field 19 is parsed as a plain integer, so the reply must hold at least 20 fields.
            string cmdstr = "DIAGnostic:CONTROLLer:INFomation?";
            Func<string, int> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                int value = Convert.ToInt32(strvalue[19]);
                return value;
            };
            return OnExecute(func, new string[] { cmdstr });
        }


        /// <summary>
        /// 开关电磁阀
        /// </summary>
        /// <param name="value">0=>快速全关,1=>控制阀大开；2=》泵工作</param>
        /// <returns></returns>
        public iResponse SetValveStata(int value)
        {
            // The value is forwarded without checking its range. The parameter documentation lists
            // 0, 1 and 2 as the meaningful values.
            string cmdstr = "DIAGnostic:CONTROLLer:VALVe " + value.ToString();
            return OnExecuteCheckError(new string[] { cmdstr });
        }


        public iResponse SetReleaseStata(int value)
        {
            // Only -1, 0 and 1 are accepted. Anything else returns Fault3002 with an empty result
            // list, and no command is sent.
            if (value < -1 || value > 1) return new iResponse(new List<iResult>(), iErrorCode.Fault3002);
            string cmdstr = "DIAGnostic:CONTroller:VALVe:DRATio " + value.ToString();
            return OnExecuteCheckError(new string[] { cmdstr });
        }
        #endregion

        #region 电感相关：电源等
        /// <summary>
        /// 读取控制面板电源状态,其中反参：ValveStata:,6=>24V阀门高电平状态：需要先调用DIAGnostic:CONTROLLer:INFomation?读取20=》20=1  说明该位置有意义，
        /// 然后才具体，其它14=》控制面板24V2驱动控制线状态7=》24V脉冲状态；9=》8.8V电源状态；10=》+5V电源状态；11=》-5V电源状态
        /// </summary>
        /// <returns></returns>
        public iResponse<GetSourceState> GetControlPanelPowerState()
        {
            // Reads six fields of the power-state reply (6, 7, 9, 10, 11 and 14) and casts each
            // one to its enum type without a range check.
            string cmdstr = "DIAGnostic:CONTROLLer:POWer:StATe?";
            Func<string, GetSourceState> func = (x) =>
            {
                GetSourceState rst = new GetSourceState();
                string[] strvalue = x.Split(',');
                rst.ValveStata = (ValveStata)Convert.ToInt32(strvalue[6]);
                rst.Plus5V24V = (DriveState)Convert.ToInt32(strvalue[14]);
                rst.PluseStata = (PluseStata)Convert.ToInt32(strvalue[7]);
                rst.Plus8V = (PowerState)Convert.ToInt32(strvalue[9]);
                rst.Plus5V = (PowerState)Convert.ToInt32(strvalue[10]);
                rst.Minus5V = (PowerState)Convert.ToInt32(strvalue[11]);
                return rst;
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// 打开8V和8.8V电源
        /// </summary>
        /// <returns></returns>
        public iResponse Open8VAnd8_8VPower()
        {
            // Both rails are switched by one command, and the two 1 arguments turn both on.
            string cmdstr = "DIAGnostic:CONTROLLer:POWer:STATe 1,1";
            return OnExecuteCheckError(new string[] { cmdstr });
        }
        /// <summary>
        /// 关闭8V和8.8V电源
        /// </summary>
        /// <returns></returns>
        public iResponse Close8VAnd8_8VPower()
        {
            // The matching off command sends 0 for both rails.
            string cmdstr = "DIAGnostic:CONTROLLer:POWer:STATe 0,0";
            return OnExecuteCheckError(new string[] { cmdstr });
        }
        /// <summary>
        /// 获取8.8V电源状态
        /// </summary>
        /// <returns></returns>
        public iResponse<PowerState> Get8_8VPowerState()
        {
            // Field 9 of the power-state reply is cast to PowerState. The single-rail getters
            // below use consecutive fields 10 to 13.
            string cmdstr = "DIAGnostic:CONTROLLer:POWer:StATe?";
            Func<string, PowerState> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (PowerState)Convert.ToInt32(strvalue[9]);
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 获取+8V电源状态
        /// </summary>
        /// <returns></returns>
        public iResponse<PowerState> GetPlus8VPowerState()
        {
            // Reads field 10 of the power-state reply.
            string cmdstr = "DIAGnostic:CONTROLLer:POWer:StATe?";
            Func<string, PowerState> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (PowerState)Convert.ToInt32(strvalue[10]);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// 获取+5V电源状态
        /// </summary>
        /// <returns></returns>
        public iResponse<PowerState> GetPlus5VPowerState()
        {
            // Reads field 11 of the power-state reply.
            string cmdstr = "DIAGnostic:CONTROLLer:POWer:StATe?";
            Func<string, PowerState> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (PowerState)Convert.ToInt32(strvalue[11]);
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 获取-5V状态
        /// </summary>
        /// <returns></returns>
        public iResponse<PowerState> GetMinus5VPowerState()
        {
            // Reads field 12 of the power-state reply.
            string cmdstr = "DIAGnostic:CONTROLLer:POWer:StATe?";
            Func<string, PowerState> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (PowerState)Convert.ToInt32(strvalue[12]);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// 获取3.3V电源状态
        /// </summary>
        /// <returns></returns>
        public iResponse<PowerState> Get3_3VPowerState()
        {
            // Reads field 13, so the reply must contain at least 14 fields.
            string cmdstr = "DIAGnostic:CONTROLLer:POWer:StATe?";
            Func<string, PowerState> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (PowerState)Convert.ToInt32(strvalue[13]);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        #endregion

        #region 声光相关
        /// <summary>
        /// 设置触屏声信状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetTouchSoundState(OpenCloseState state)
        {
            // The enum's underlying integer is sent as the on/off argument.
            string cmdstr = "SYSTem:BEEPer:TOUCh " + Convert.ToInt32(state).ToString();
            return OnExecuteCheckError(new string[] { cmdstr });
        }
        /// <summary>
        /// 设置报警声信状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetTipsSoundState(OpenCloseState state)
        {
            // Uses the same integer encoding as the touch-sound setter, but on the alarm beeper
            // command.
            string cmdstr = "SYSTem:BEEPer:ALARm " + Convert.ToInt32(state).ToString();
            return OnExecuteCheckError(new string[] { cmdstr });
        }

        /// <summary>
        /// 设置呼吸灯
        /// </summary>
        /// <param name="stata">1是0否</param>
        /// <returns></returns>
        public iResponse SetBreathingLight(OpenCloseState stata)
        {
            // The cast sends the enum's integer. The parameter documentation gives 1 for on and 0
            // for off.
            string cmdstr = "DIAGnostic:BLIGht " + ((int)stata).ToString();
            return OnExecuteCheckError(new string[] { cmdstr });
        }
        #endregion

        #region 电池相关
        /// <summary>
        /// 得到电池容量百分比
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetBatteryCapacity()
        {
            // The whole reply is one number, parsed with InvariantCulture. A non-numeric reply
            // throws inside the lambda.
            string cmdstr = "DIAGnostic:BATTery:CAPacity?";
            Func<string, double> func = (x) =>
            {
                double capacity = Convert.ToDouble(x, System.Globalization.CultureInfo.InvariantCulture);
                return capacity;
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 得到电池电压
        /// </summary>
        /// <returns></returns>
        public iResponse<Voltage> GetBatteryVoltage()
        {
            // The whole reply is parsed as a double and wrapped in a Voltage.
            string cmdstr = "DIAGnostic:BATTery:VOLTage?";
            Func<string, Voltage> func = (x) =>
            {
                Voltage vol = new Voltage(Convert.ToDouble(x, System.Globalization.CultureInfo.InvariantCulture));
                return vol;
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 得到电池电流
        /// </summary>
        /// <returns></returns>
        public iResponse<Current> GetBatteryCurrent()
        {
            // Sends the capacity query, and the whole reply is parsed as a double and wrapped in a
            // Current.
            string cmdstr = "DIAGnostic:BATTery:CAPacity?";
            Func<string, Current> func = (x) =>
            {
                Current cur = new Current(Convert.ToDouble(x, System.Globalization.CultureInfo.InvariantCulture));
                return cur;
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// 电池检查
        /// </summary>
        /// <returns></returns>

        public iResponse<CheckStata> GetBatteryCheckStata()
        {
            // Only the query string is supplied here; InnerGetCheckState sends it and builds the
            // result.
            return InnerGetCheckState("TEST:BATTery?");
        }
        #endregion

        #region 内部电源测试
        /// <summary>
        /// 24伏电源故障，检查掉电电压表
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> Check24VPower()
        {
            // Exception fields are parsed in base 2, so "1" gives 1, "10" gives 2, and any digit
            // other than 0 or 1 throws. This method reads field 0.
            string cmdstr = "DIAGnostic:ElECtricity:EXCeption?";
            Func<string, CheckStata> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (CheckStata)Convert.ToInt32(strvalue[0], 2);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        ///  模拟5V电源故障，检查掉电电压表
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> CheckAnalog5VPower()
        {
            // Reads field 11 in base 2.
            string cmdstr = "DIAGnostic:ElECtricity:EXCeption?";
            Func<string, CheckStata> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (CheckStata)Convert.ToInt32(strvalue[11], 2);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// 数字5V电源故障，检查掉电电压表
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> CheckDigital5VPower()
        {
            // Reads field 11 in base 2, the same field the previous check reads.
            string cmdstr = "DIAGnostic:ElECtricity:EXCeption?";
            Func<string, CheckStata> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (CheckStata)Convert.ToInt32(strvalue[11], 2);
            };
            return OnExecute(func, new string[] { cmdstr });
        }

        /// <summary>
        /// 模拟2.5V电源故障，检查掉电电压表
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> CheckAnalog2_5VPower()
        {
            // Field 11 is parsed in base 2 and then shifted left by one, so "1" becomes 2 and "0"
            // stays 0. The outer Convert.ToInt32 does not change the value.
            string cmdstr = "DIAGnostic:ElECtricity:EXCeption?";
            Func<string, CheckStata> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (CheckStata)Convert.ToInt32(Convert.ToInt32(strvalue[11], 2) << 1);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// 模拟-2.5V电源故障，检查掉电电压表
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> CheckAnalogNegative2_5VPower()
        {
            // Uses the same field-11 shift as the previous check, so it returns the same value for
            // the same reply.
            string cmdstr = "DIAGnostic:ElECtricity:EXCeption?";
            Func<string, CheckStata> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (CheckStata)Convert.ToInt32(Convert.ToInt32(strvalue[11], 2) << 1);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        #endregion

        #region 控制器自检
        /// <summary>
        /// AD5700数模转换器器件故障
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> CheckAD5700()
        {
            // Reads field 20 in base 2, so the reply must hold at least 21 fields.
            string cmdstr = "DIAGnostic:ElECtricity:EXCeption?";
            Func<string, CheckStata> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (CheckStata)Convert.ToInt32(strvalue[20], 2);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// AD7190数模转换器器件故障
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> CheckAD7190()
        {
            // Reads field 19 in base 2.
            string cmdstr = "DIAGnostic:ElECtricity:EXCeption?";
            Func<string, CheckStata> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (CheckStata)Convert.ToInt32(strvalue[19], 2);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// AD7190内部非开路检测故障
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> CheckAD7190WithOutInterruptDriven()
        {
            // Reads field 19 in base 2, the same field as the previous check.
            string cmdstr = "DIAGnostic:ElECtricity:EXCeption?";
            Func<string, CheckStata> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (CheckStata)Convert.ToInt32(strvalue[19], 2);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        ///  AD7190不能复位
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> CheckAD7190ReSet()
        {
            // Field 19 is parsed as a decimal number and reduced to 1 when it is at least 1,
            // otherwise 0. For example, "3" gives 1. Because of this, values other than 0 and 1 do
            // not throw here, as they would in the base-2 checks.
            string cmdstr = "DIAGnostic:ElECtricity:EXCeption?";
            Func<string, CheckStata> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (CheckStata)Convert.ToInt32(Convert.ToInt32(strvalue[19]) >= 1 ? "1" : "0", 2);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// 内存故障
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> CheckMemory()
        {
            // Reads field 2 in base 2.
            string cmdstr = "DIAGnostic:ElECtricity:EXCeption?";
            Func<string, CheckStata> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (CheckStata)Convert.ToInt32(strvalue[2], 2);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// 校准数据故障
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> CheckCalData()
        {
            // Reduces field 11 to 1 or 0 in the same way as the AD7190 reset check.
            string cmdstr = "DIAGnostic:ElECtricity:EXCeption?";
            Func<string, CheckStata> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (CheckStata)Convert.ToInt32(Convert.ToInt32(strvalue[11]) >= 1 ? "1" : "0", 2);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// 串口CRC通讯故障
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> CheckCRC()
        {
            // Reads field 11 in base 2.
            string cmdstr = "DIAGnostic:ElECtricity:EXCeption?";
            Func<string, CheckStata> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (CheckStata)Convert.ToInt32(strvalue[11], 2);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// 带对应选项运行测试
        /// </summary>
        /// <returns></returns>
        public iResponse<CheckStata> TestMemory_Controller(Int32 index)
        {
            // The index selects which FRAM self-test runs. The reply is an integer whose parity
            // becomes the state.
            string cmdstr = "DIAGnostic:CONTROLLer:FRAM:AUToTEST " + index.ToString();
            Func<string, CheckStata> func = (x) =>
            {
                // Odd replies give 1 and even replies give 0. For example, "5" gives 1 and "4"
                // gives 0. A negative odd reply gives -1, because the C# remainder keeps the sign.
                return (CheckStata)(Convert.ToInt32(x) % 2);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        #endregion


        /// <summary>
        /// Sends the restore command with its fixed numeric argument. This call uses its own
        /// iPolicy instead of the device default.
        /// </summary>
        public iResponse FactoryReset()
        {
            string cmdstr = "DIAGnostic:SYSTem:RESTore 3721";
            return OnExecuteCheckError(new iPolicy(5000, 100, 1), new string[] { cmdstr });
        }

        #region 主板检查
        /// <summary>
        /// 3.3V电源故障
        /// </summary>
        /// <returns></returns>
        public iResponse<PowerState> Get3_3VPowerStata()
        {
            // Field 1 of the mainboard information reply is cast to PowerState.
            string cmdstr = "DIAGnostic:MBOard:INFomation?";
            Func<string, PowerState> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (PowerState)Convert.ToInt32(strvalue[1]);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// 4.2V电源故障
        /// </summary>
        /// <returns></returns>
        public iResponse<PowerState> Get4_2VPowerStata()
        {
            // Reads field 6 of the mainboard information reply.
            string cmdstr = "DIAGnostic:MBOard:INFomation?";
            Func<string, PowerState> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (PowerState)Convert.ToInt32(strvalue[6]);
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        /// <summary>
        /// 5V电源故障
        /// </summary>
        /// <returns></returns>
        public iResponse<PowerState> Get5VPowerStata()
        {
            // Reads field 9 of the mainboard information reply.
            string cmdstr = "DIAGnostic:MBOard:INFomation?";
            Func<string, PowerState> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                return (PowerState)Convert.ToInt32(strvalue[9]);
            };
            return OnExecute(func, new string[] { cmdstr });
        }


        /// <summary>
        /// 电池电压异常
        /// </summary>
        /// <returns></returns>
        public iResponse<Voltage> GetBatteryVoltageWithMainboard()
        {
            // Field 10 of the mainboard information reply is parsed as a double with
            // InvariantCulture and wrapped in a Voltage.
            string cmdstr = "DIAGnostic:MBOard:INFomation?";
            Func<string, Voltage> func = (x) =>
            {
                string[] strvalue = x.Split(',');
                Voltage vol = new Voltage(Convert.ToDouble(strvalue[10], System.Globalization.CultureInfo.InvariantCulture));
                return vol;
            };
            return OnExecute(func, new string[] { cmdstr });
        }
        #endregion
    }
}
