/*
 * Builds text commands for the instrument's PROFIBUS PA, HART forwarding, sensor and barometric
 * calibration, self-tuning, electric board and diagnostic features, and sends them through the
 * base device's OnExecute and OnExecuteCheckError helpers. Structured reads pass an
 * AnalyseReturnValueHandler wrapping an APC2Analyzer or PAAnalyzer2 method, so reply parsing lives
 * in those analyzers rather than here. HART reads build a binary frame with HartParser, send it
 * inside the forwarding command as Base64, then decode the Base64 reply with the same parser.
 * SetElectricMeasureItem, SetElectricSourceItem and SetElectricSourceTargetValue write a value,
 * read it back and compare, and give each failed stage its own error code. SetModelCalibrationDate
 * switches the shared IsSupportECHO flag around its command, and GetMoudelRange and GetMoudelTemp
 * skip the text helpers by sending raw bytes.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Data;
using Selbera.Comm.HartProtocal;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Mechanics;
using Selbera.Comm.Core;

#endregion

namespace Selbera.Comm.Devices
{
    public partial class APC2Base : SCPI_ECHO_BaseDevice
    {
        #region 通用功能

        //读人PV值
        //不支持的为Empty
        public PhysicalQuantity GetHARTProcessValue(HartIdentifier identifier, HartProcessItem item)
        {
            // Empty is what the caller gets for an item this method does not handle and for any
            // failure on the way: a failed command, a status part other than "1,", or a frame the
            // parser rejects.
            PhysicalQuantity ret = PhysicalQuantity.Empty;
            if (item == HartProcessItem.PV)
            {
                // One parser instance builds the request and parses the reply, so both sides use
                // the same identifier.
                HartParser parser = new HartParser(identifier);
                Byte[] data = parser.CreateRequestBytesForReadingPV();
                // The binary HART frame is carried inside the quoted text argument as Base64.
                string base64str = Convert.ToBase64String(data);

                iResponse<string> rpt = this.OnExecute("DIAGnostic:HART:FORWard \"" + base64str + "\"");
                if (rpt.IsCorrect)
                {
                    // Splitting on double quotes turns a reply of the form 1,"payload" into "1,",
                    // the payload and an empty tail. ss[1] is read only when the first part is
                    // exactly "1,".
                    string[] ss = rpt.Result.Split('"');
                    if (ss[0] == "1,")
                    {
                        // The payload is turned back into the raw frame, and parsing starts at
                        // offset 0 of that array.
                        Byte[] bs = Convert.FromBase64String(ss[1]);
                        float PV;
                        int PVUnitFlag;
                        if (parser.ParseResponseFrameForReadingPV(bs, 0, out PV, out PVUnitFlag))
                        {
                            // The unit comes from the flag code carried in the frame and is mapped
                            // by Unit.Parse.
                            ret = new PhysicalQuantity(PV, Selbera.Domain.Unit.Parse(PVUnitFlag));
                        }
                    }
                }
            }
            else if (item == HartProcessItem.PercentOfRange || item == HartProcessItem.DACOutput)
            {
                // Percent of range and DAC output arrive in one HART response, so both items send
                // the same request and choose their field after parsing.
                HartParser parser = new HartParser(identifier);
                Byte[] data = parser.CreateRequestBytesForReadingCurrentPercentOfRange();
                string base64str = Convert.ToBase64String(data);

                iResponse<string> rpt = this.OnExecute("DIAGnostic:HART:FORWard \"" + base64str + "\"");
                if (rpt.IsCorrect)
                {
                    string[] ss = rpt.Result.Split('"');
                    if (ss[0] == "1,")
                    {
                        Byte[] bs = Convert.FromBase64String(ss[1]);
                        float DACOut, PercentOfRange;
                        if (parser.ParseResponseFrameForReadingCurrentPercentOfRange(bs, 0, out DACOut, out PercentOfRange))
                        {
                            // Both values come from the same parsed frame. The percent value is
                            // labelled "%" and the DAC output is labelled "mA".
                            if (item == HartProcessItem.PercentOfRange) { ret = new PhysicalQuantity(PercentOfRange, Selbera.Domain.Unit.Parse("%")); }
                            else if (item == HartProcessItem.DACOutput) { ret = new PhysicalQuantity(DACOut, Selbera.Domain.Unit.Parse("mA")); }
                        }

                    }
                }
            }
            else if (item == HartProcessItem.NotUse6)
            {
                // NotUse6 skips HART forwarding and asks the instrument for its own loop current
                // reading as text.
                iResponse<string> rpt = this.OnExecute("HART:ONLDEVice:PROCess:VALue? LoopCurrent");
                if (rpt.IsCorrect)
                {
                    // The reply is split at commas. The first field is parsed by ICStringToDouble
                    // and the second is used as the unit text, so a reply of 12.5,mA gives 12.5
                    // with unit mA.
                    string[] ss = rpt.Result.Split(',');
                    double db;
                    if (DataConverter.ICStringToDouble(ss[0], out db))
                    {
                        ret = new PhysicalQuantity(db, Unit.Parse(ss[1]));
                    }
                }
            }
            else { }
            // Any other item falls through the empty else branch, leaving ret as Empty.
            return ret;
        }

        #endregion

        #region 支持PA的功能

        /// <summary>
        /// 搜索支持PA的阀门定位器
        /// </summary>
        public iResponse SearchPA()
        {
            string cmd = @"PROFIBUS:SEARCH Start";
            // The full search uses a 6000/6000 policy, twice the 3000/3000 of the ranged search,
            // and both use 3 as the third argument.
            iPolicy policy = new iPolicy(6000, 6000, 3);
            return this.OnExecuteCheckError(policy, new string[] { cmd });
        }
        /// <summary>
        /// 搜索指定Base地址范围和阀门定位器地址范围的支持PA的阀门定位器
        /// </summary>
        /// <param name="startIndex">阀门定位器开始地址</param>
        /// <param name="endIndex">阀门定位器截至地址</param>
        /// <returns></returns>
        public iResponse SearchPA(int startIndex, int endIndex)
        {
            // Both addresses go into the command as decimal integers with no range check. For
            // example, 1 and 10 give PROFIBUS:SEARCH Start,1,10.
            string cmd = string.Format("PROFIBUS:SEARCH Start,{0},{1}", startIndex, endIndex);
            iPolicy policy = new iPolicy(3000, 3000, 3);
            return this.OnExecuteCheckError(policy, new string[] { cmd });
        }

        /// <summary>
        /// 读取搜索到的阀门定位器的地址和型号等信息，
        /// 最多返回64个，空余的部分以null字符串返回。
        /// </summary>
        public iResponse<List<PAMassage>> GetPAMassage()
        {
            string cmd = @"PROFIBUS:DEVICES?";
            // PAMassage.AnalyseMassage turns the reply text into the list, so the number and form
            // of the entries are decided there.
            var responseAnalyseHandler = new AnalyseReturnValueHandler<List<PAMassage>>(PAMassage.AnalyseMassage);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        /// <summary>
        /// 按照参数地址连接阀门定位器，1到126都是合法地址。
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public iResponse ConnectPA(string address)
        {
            // 如果地址为0,为退出阀门定位器。
            string cmd = string.Format("PROFIBUS:CONnect {0}", address);
            // The address string is passed through with no validation. The 1 to 126 range and the
            // exit meaning of 0 are described in comments only and are not enforced here.
            iPolicy policy = new iPolicy(4000, 4000, 3);
            return this.OnExecuteCheckError(policy, new string[] { cmd });
        }

        /// <summary>
        /// 读取阀门定位器参数
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        /// <example>
        /// PA命令
        /// PROFIBUS:ONLDEVice:PARAmeter? TYPE
        /// 返回
        /// STR,"TYPE"\n
        /// 返回例子:TEST成功时下面任意返回一个结果:
        ///  3051
        ///  2051
        /// 其它成功时返回对应的型号名称，和失败时，TYPE==NULL
        /// </example>
        public iResponse<string> GetParameter(string parameter)
        {
            // The parameter name follows the query unquoted, and InnerGetString handles the reply.
            string cmd = string.Format("PROFIBUS:ONLDEVice:PARAmeter? {0}", parameter);
            return this.InnerGetString(cmd);
        }

        /// <summary>
        /// 读取设备序列号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetPADeviceSerialNumber()
        {
            // Sends the same query that GetParameter("PHYS_SERIAL_NUM") would, but through
            // OnExecute rather than InnerGetString.
            string cmd = @"PROFIBUS:ONLDEVice:PARAmeter? PHYS_SERIAL_NUM";
            return this.OnExecute(cmd);
        }

        /// <summary>
        /// 设置阀门定位器参数
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="parameterValue"></param>
        /// <returns></returns>
        /// <remarks>需要外部自行检查参数格式是否正确，APC2只检查是否可写</remarks>
        /// <example></example>
        public iResponse SetParameter(string parameterName, string parameterValue)
        { 
            // The name is sent unquoted and the value inside double quotes, both unchanged. For
            // example, name X and value 12 give PROFIBUS:ONLDEVice:PARAmeter X,"12".
            string cmd = string.Format("PROFIBUS:ONLDEVice:PARAmeter {0},\"{1}\"", parameterName, parameterValue);
            return this.OnExecuteCheckError(cmd);
        }


        /// <summary>
        /// 读取阀门定位器参数
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetPADeviceAllInfo()
        {
            // Five queries go out as one batch: the device list first, then the serial number and
            // the three TRANS1 sensor parameters, in that order.
            string cmd1 = @"PROFIBUS:DEVICES?";
            string cmd2 = @"PROFIBUS:ONLDEVice:PARAmeter? PHYS_SERIAL_NUM";
            string cmd3 = @"PROFIBUS:ONLDEVice:PARAmeter? TRANS1_SENSOR_LO_LIM";
            string cmd4 = @"PROFIBUS:ONLDEVice:PARAmeter? TRANS1_SENSOR_HI_LIM";
            string cmd5 = @"PROFIBUS:ONLDEVice:PARAmeter? TRANS1_SENSOR_UNIT";
            // Calls base.OnExecute directly with a one-off policy of 4000, 50 and 1. It takes its
            // Eof value from the device's current Policy, so only the other settings differ from
            // normal.
            return base.OnExecute(new iPolicy(4000, 50, 1, this.Policy.Eof), new string[] { cmd1, cmd2, cmd3, cmd4, cmd5 });
        }

        /// <summary>
        /// 读取阀门定位器过程值(安全栅中的value值)。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public iResponse<ValueAndUnit> GetProcess(PAProcessItem item)
        {
            // The enum member's name is written into the command, so renaming a PAProcessItem
            // member changes what is sent.
            string cmd = string.Format("PROFIBUS:ONLDEVice:PROCess? {0}", item.ToString());
            // This reply is parsed by PAAnalyzer2's SecurityBarrierValue, unlike most reads here,
            // which use APC2Analyzer.
            var responseAnalyseHandler = new AnalyseReturnValueHandler<ValueAndUnit>(PAAnalyzer2.Instance.SecurityBarrierValue);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        /// <summary>
        /// 调整低量程标定(0%)
        /// </summary>
        /// <param name="adjustValue"></param>
        /// <returns></returns>
        public iResponse<string> AdjustLowSensor(string adjustValue)
        {
            // adjustValue is inserted exactly as given, so the caller must format the number in
            // the form the device expects.
            string cmd = string.Format("PROFIBUS:ONLDEVice:SENSORTRIM Low,{0}", adjustValue);
            return this.InnerGetString(cmd);
        }

        /// <summary>
        /// 调整高量程标定(100%,需要手动打开阀门)
        /// </summary>
        /// <param name="adjustValue"></param>
        /// <returns></returns>
        public iResponse<string> AdjustHighSensor(string adjustValue)
        {
            // Uses the same form as AdjustLowSensor, with High instead of Low. The adjust value is
            // again inserted unchanged.
            string cmd = string.Format("PROFIBUS:ONLDEVice:SENSORTRIM High,{0}", adjustValue);
            return this.InnerGetString(cmd);
        }

        /// <summary>
        /// 重置PA传感器
        /// </summary>
        /// <returns></returns>
        public iResponse<string> ResetPASensor()
        {
            // Reset carries no real value, but the command still has a second argument, fixed at
            // 0, giving SENSORTRIM Reset,0.
            string cmd = string.Format("PROFIBUS:ONLDEVice:SENSORTRIM Reset,{0}", 0);
            return this.InnerGetString(cmd);
        }

        /// <summary>
        /// 读取PA设备各个Block的数据。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetDDProcessAll()
        {
            string cmd = @"PROFIBUS:DD:PROCess?";
            // Returns every block in one reply, while GetDDBlock asks for a single named block.
            return this.InnerGetString(cmd);
        }

        /// <summary>
        /// 读取PA设备指定Block的数据
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetDDBlock(string blockName)
        {
            // The block name is added unquoted after the query, so a name that contains spaces or
            // commas changes the argument list.
            string cmd = String.Format("PROFIBUS:DD:BLOCk? {0}", blockName);
            return InnerGetString(cmd);
        }
        #endregion

        #region 传感器标定

        /// <summary>
        /// 开始传感器标定
        /// </summary>
        public iResponse CalibrationSensor()
        {
            // The number 3721 is also the first argument of the sensor date, self-tuning start and
            // date, and PCalAtmos barometric commands in this file.
            string cmd = @"CALibration:SENSor:STARt 3721";
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 停止传感器标定
        /// </summary>
        public iResponse StopCalibrationSensor()
        {
            string cmd = @"CALibration:SENSor:STOP";
            // Stop takes no argument, unlike the start command.
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 读取传感器标定状态
        /// </summary>
        public iResponse<IntakeSensorCalibrationData> GetCalibrationSensorState()
        {
            // GetYYSensorState sends the same state query. Only the parsing method and the result
            // type differ.
            string cmd = @"CALibration:SENSor:STATe?";
            var responseAnalyseHandler = new AnalyseReturnValueHandler<IntakeSensorCalibrationData>(APC2Analyzer.Instance.CalibrationSensorState);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        /// <summary>
        /// Sends the sensor state query, but parses the reply with YYSensorState into
        /// YYSensorCalibrationData.
        /// </summary>
        public iResponse<YYSensorCalibrationData> GetYYSensorState()
        {
            string cmd = @"CALibration:SENSor:STATe?";
            var responseAnalyseHandler = new AnalyseReturnValueHandler<YYSensorCalibrationData>(APC2Analyzer.Instance.YYSensorState);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        /// <summary>
        /// 读取传感器标定日期
        /// </summary>
        public iResponse<DateTime> GetCalibrationSensorDate()
        {
            string cmd = @"CALibration:SENSor:DATE? 3721";
            // CalibrationSensorDate turns the reply into a DateTime. What it returns for an
            // unreadable date is decided there.
            var responseAnalyseHandler = new AnalyseReturnValueHandler<DateTime>(APC2Analyzer.Instance.CalibrationSensorDate);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        /// <summary>
        /// 设置传感器标定日期
        /// </summary>
        public iResponse SetCalibrationSensorDate(DateTime dateTime)
        {
            // The date is sent as year,month,day with no zero padding, so month 3 and day 5 go out
            // as 3 and 5, not 03 and 05.
            string date = dateTime.Year.ToString() + "," + dateTime.Month.ToString() + "," + dateTime.Day.ToString();
            string cmd = string.Format("CALibration:SENSor:DATE 3721,{0}", date);
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 设置压力模块标定日期
        /// </summary>
        public iResponse SetModelCalibrationDate(PressureModel type, string date)
        {
            // Echo support on the base device is turned off for this module command and then set
            // to true afterwards, whatever its value was before the call.
            base.IsSupportECHO = false;
            string address = string.Empty;
            // Only the two internal pressure modules map to an address, 129 or 130. Any other
            // PressureModel leaves the address empty, and the command becomes
            // DIAGnostic:MODule:COMMand :W:ODCAL: followed by the date.
            switch (type)
            {
                case PressureModel.InterHighPressure:
                    address = "129";
                    break;
                case PressureModel.InterLowPressure:
                    address = "130";
                    break;
            }
            // The date string is appended unchanged after ":W:ODCAL:". For example, module 129 and
            // date D give DIAGnostic:MODule:COMMand 129:W:ODCAL:D.
            string cmd = "DIAGnostic:MODule:COMMand " + address + ":W:ODCAL:" + date;
            iResponse<string> rpt = this.OnExecute(cmd);
            base.IsSupportECHO = true;
            return rpt;
        }

        /// <summary>
        /// 读取压力模块标定日期
        /// </summary>
        public iResponse<string> GetModelCalibrationDate(PressureModel type)
        {
            // Uses the same module-to-address mapping as SetModelCalibrationDate, but this read
            // leaves IsSupportECHO unchanged.
            string address = string.Empty;
            switch (type)
            {
                case PressureModel.InterHighPressure:
                    address = "129";
                    break;
                case PressureModel.InterLowPressure:
                    address = "130";
                    break;
            }
            string cmd = "DIAGnostic:MODule:COMMand " + address + ":R:ODCAL";
            return this.OnExecute(cmd);
        }

        /// <summary>
        /// 读取压力模块版本
        /// </summary>
        public iResponse<string> VerOfPressureModel(int address)
        {
            // The caller passes the module number itself. For example, 129 gives
            // DIAGnostic:MODule:COMMand 129:R:OVER.
            string cmd = "DIAGnostic:MODule:COMMand " + address.ToString() + ":R:OVER";
            var responseAnalyseHandler = new AnalyseReturnValueHandler<string>(APC2Analyzer.Instance.PressureModelVersion);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        #endregion

        #region 自整定

        /// <summary>
        /// 开始自整定
        /// </summary>
        public iResponse SelfTuning()
        {
            string cmd = @"CALibration:AUTO:STARt 3721";
            // Start uses the same fixed argument as the sensor calibration start.
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 停止自整定
        /// </summary>
        public iResponse StopSelfTuning()
        {
            string cmd = @"CALibration:AUTO:STOP";
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 读取自整定状态
        /// </summary>
        public iResponse<SelfTuningData> GetSelfTuningState()
        {
            string cmd = @"CALibration:AUTO:STATe?";
            // GetYYSelfTuningState sends this same query and parses it differently.
            var responseAnalyseHandler = new AnalyseReturnValueHandler<SelfTuningData>(APC2Analyzer.Instance.SelfTuningState);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        public iResponse<string> GetYYSelfTuningState()
        {
            string cmd = @"CALibration:AUTO:STATe?";
            // Sends the self-tuning state query, but YYSelfTuningState reduces the reply to a
            // string instead of SelfTuningData.
            var responseAnalyseHandler = new AnalyseReturnValueHandler<string>(APC2Analyzer.Instance.YYSelfTuningState);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        /// <summary>
        /// 读取自整定日期
        /// </summary>
        public iResponse<DateTime> GetCalibrationAutoDate()
        {
            string cmd = @"CALibration:AUTO:DATE? 3721";
            var responseAnalyseHandler = new AnalyseReturnValueHandler<DateTime>(APC2Analyzer.Instance.CalibrationAutoDate);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        /// <summary>
        /// 设置自整定日期
        /// </summary>
        public iResponse SetCalibrationAutoDate(DateTime dateTime)
        {
            // Uses the same unpadded year,month,day format as SetCalibrationSensorDate.
            string date = dateTime.Year.ToString() + "," + dateTime.Month.ToString() + "," + dateTime.Day.ToString();
            string cmd = string.Format("CALibration:AUTO:DATE 3721,{0}", date);
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 设置自动清零
        /// </summary>
        public iResponse SetCalibrationAutoClearing(OpenCloseState isUse)
        {
            // The enum's underlying integer is sent, so which number means on depends on the
            // values declared in OpenCloseState.
            string cmd = "CALibration:ZERO:AUTO " + Convert.ToInt32(isUse).ToString();
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 读取自动清零状态
        /// </summary>
        public iResponse<OpenCloseState> GetCalibrationAutoClearingState()
        {
            string cmd = @"CALibration:ZERO:AUTO?";
            // InnerGetOpenCloseState turns the reply into an OpenCloseState, matching the integer
            // written by SetCalibrationAutoClearing.
            return this.InnerGetOpenCloseState(cmd);
        }

        #endregion

        #region 电测板

        /// <summary>
        /// 写入电测板标定数据
        /// </summary>
        public iResponse WriteCalibrationDataOfElectricMeasuringBoard(CalibrationMode mode, CalibrationItem item, int unitID, int count, string points, string values, DateTime date)
        {
            // Mode and item are sent as integers, points and values as quoted strings passed
            // unchanged, and the date as separate year, month and day fields. count is not checked
            // against what points or values contain.
            string cmd = string.Format("CALibration:ElECtricity:DATA {0},{1},{2},{3},\"{4}\",\"{5}\",{6},{7},{8}",
                Convert.ToInt32(mode), Convert.ToInt32(item), unitID, count, points, values, date.Year, date.Month, date.Day);
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 读取电测板标定数据
        /// </summary>
        public iResponse<string> GetCalibrationDataOfElectricMeasuringBoard(CalibrationMode mode, CalibrationItem item)
        {
            // A read is selected by mode and item, both as integers. InnerGetString returns the
            // stored data as text.
            string cmd = string.Format("CALibration:ElECtricity:DATA? {0},{1}", Convert.ToInt32(mode), Convert.ToInt32(item));
            return this.InnerGetString(cmd);
        }

        /// <summary>
        /// 重置电测板标定数据
        /// </summary>
        public iResponse ResetCalibrationDataOfElectricMeasuringBoard(CalibrationItem item)
        {
            // A reset is selected by item only; no mode is sent.
            string cmd = string.Format("CALibration:ElECtricity:PRESet {0}", Convert.ToInt32(item));
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 读取当前电测量项
        /// </summary>
        public iResponse<ElectricMeasureItem> GetCurrentElectricMeasureItem()
        {
            string cmd = @"DIAGnostic:MEASure:ITEMcode?";
            // SetElectricMeasureItem uses this read to check what it wrote.
            var responseAnalyseHandler = new AnalyseReturnValueHandler<ElectricMeasureItem>(APC2Analyzer.Instance.ElectricMeasureItem);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        /// <summary>
        /// 读取当前电测量项信息
        /// </summary>
        public iResponse<ElectricMeasureItemInfo> GetCurrentElectricMeasureItemInfo()
        {
            string cmd = @"DIAGnostic:MEASure?";
            var responseAnalyseHandler = new AnalyseReturnValueHandler<ElectricMeasureItemInfo>(APC2Analyzer.Instance.ElectricMeasureItemInfo);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        /// <summary>
        /// 设置电测量项，并回读校验
        /// </summary>
        public iResponse SetElectricMeasureItem(ElectricMeasureItem item)
        {
            // The item's enum integer is written. A successful write is not taken as proof; the
            // read-back below decides the outcome.
            string cmd = string.Format("DIAGnostic:MEASure:ITEMcode {0}", (int)item);
            iResponse rpt = this.OnExecuteCheckError(cmd);
            // Each stage has its own code: Fault3002 when the write fails, Fault2005 when the
            // read-back fails, and Fault5000 when the device reports a different item. Each of
            // these responses carries an empty result list.
            if (!rpt.IsCorrect)
            {
                return new iResponse(new List<iResult>(), new iErrorCode("Fault3002"));
            }
            iResponse<ElectricMeasureItem> current = GetCurrentElectricMeasureItem();
            if (!current.IsCorrect)
            {
                return new iResponse(new List<iResult>(), new iErrorCode("Fault2005"));
            }
            if (current.Result != item)
            {
                return new iResponse(new List<iResult>(), new iErrorCode("Fault5000"));
            }
            // On success the write's own response is returned, not the read-back response.
            return rpt;
        }

        /// <summary>
        /// 读取当前电输出项
        /// </summary>
        public iResponse<ElectricSourceItem> GetCurrentElectricSourceItem()
        {
            string cmd = @"DIAGnostic:SOURce:ITEMcode?";
            var responseAnalyseHandler = new AnalyseReturnValueHandler<ElectricSourceItem>(APC2Analyzer.Instance.ElectricSourceItem);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        /// <summary>
        /// 读取当前电输出项信息
        /// </summary>
        public iResponse<ElectricSourceItemInfo> GetCurrentElectricSourceItemInfo()
        {
            string cmd = @"DIAGnostic:SOURce?";
            var responseAnalyseHandler = new AnalyseReturnValueHandler<ElectricSourceItemInfo>(APC2Analyzer.Instance.ElectricSourceItemInfo);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        /// <summary>
        /// 设置电输出项，并回读校验
        /// </summary>
        public iResponse SetElectricSourceItem(ElectricSourceItem item)
        {
            // Follows SetElectricMeasureItem step for step, with the same three error codes in the
            // same order, applied to the source item.
            string cmd = string.Format("DIAGnostic:SOURce:ITEMcode {0}", (int)item);
            iResponse rpt = this.OnExecuteCheckError(cmd);
            if (!rpt.IsCorrect)
            {
                return new iResponse(new List<iResult>(), new iErrorCode("Fault3002"));
            }
            iResponse<ElectricSourceItem> current = GetCurrentElectricSourceItem();
            if (!current.IsCorrect)
            {
                return new iResponse(new List<iResult>(), new iErrorCode("Fault2005"));
            }
            if (current.Result != item)
            {
                return new iResponse(new List<iResult>(), new iErrorCode("Fault5000"));
            }
            return rpt;
        }

        /// <summary>
        /// 设置电输出目标值，并回读校验
        /// </summary>
        public iResponse SetElectricSourceTargetValue(double targetValue, bool isSourceOriginalValue)
        {
            // DoubleToICString formats the value for the instrument; the barometric and fan
            // setters below pass the invariant culture to string.Format instead.
            string cmd = string.Format("DIAGnostic:SOURce:TARGet {0},{1}", DataConverter.DoubleToICString(targetValue), isSourceOriginalValue ? 1 : 0);
            iResponse rpt = this.OnExecuteCheckError(cmd);
            if (!rpt.IsCorrect)
            {
                return new iResponse(new List<iResult>(), new iErrorCode("Fault3002"));
            }
            // The full source info is read back because the check compares the numeric
            // SourceValue, not an item code.
            iResponse<ElectricSourceItemInfo> info = GetCurrentElectricSourceItemInfo();
            if (!info.IsCorrect)
            {
                return new iResponse(new List<iResult>(), new iErrorCode("Fault2005"));
            }
            // A read-back within 1e-06 of the target passes. For a target of 4.0, a reading of
            // 4.0000005 passes and 4.00001 gives Fault5000.
            if (Math.Abs(info.Result.SourceValue - targetValue) > 1e-06)
            {
                return new iResponse(new List<iResult>(), new iErrorCode("Fault5000"));
            }
            return rpt;
        }

        #endregion

        #region 大气压传感器

        public iResponse<string[]> GetAtmosPCalData()
        {
            string cmd = @"CALibration:BARosensor:DUALdata? 3721";
            // The reply is split into a string array by AtmosPCalData, so its fields stay as text.
            var responseAnalyseHandler = new AnalyseReturnValueHandler<string[]>(APC2Analyzer.Instance.AtmosPCalData);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        public iResponse PCalAtmos_Cal(double point1, double p1, double point2, double p2, int yy, int mm, int dd)
        {
            // Values are given in the order point, value, point, value, each formatted by
            // DoubleToICString, with the date as plain integers.
            string cmd = string.Format("CALibration:BARosensor:DUALdata 3721,{0},{1},{2},{3},{4},{5},{6}",
                DataConverter.DoubleToICString(point1), DataConverter.DoubleToICString(p1),
                DataConverter.DoubleToICString(point2), DataConverter.DoubleToICString(p2), yy, mm, dd);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse PCalAtmos_CancelCal()
        {
            // Cancels the dual-point calibration using the same fixed argument as the read and
            // write.
            string cmd = @"CALibration:BARosensor:PRESetdual 3721";
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<CalibrationDataStruct> GetCalibrationBarosensorDualData(CalibrationMode calculateMethod)
        {
            // Sends the same DUALdata query as GetAtmosPCalData, but with the mode's integer in
            // place of 3721, and parses the reply into CalibrationDataStruct.
            string cmd = string.Format("CALibration:BARosensor:DUALdata? {0}", (int)calculateMethod);
            var responseAnalyseHandler = new AnalyseReturnValueHandler<CalibrationDataStruct>(APC2Analyzer.Instance.BarosensorDualData);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        public iResponse SetCalibrationBarosensorDualData(CalibrationMode calculateMethod, double point1, double value1, double point2, double value2, int year, int month, int day)
        {
            // Doubles are formatted with the invariant culture here, so a period is always the
            // decimal separator.
            string cmd = string.Format(CultureInfo.InvariantCulture, "CALibration:BARosensor:DUALdata {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}",
                (int)calculateMethod, point1, value1, point2, value2, year, month, day);
            // Arguments here are separated by a comma and a space, unlike the PCalAtmos_Cal form,
            // and the mode's integer comes first.
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse ResetCalibrationBarosensorDualData(CalibrationMode calculateMethod)
        {
            // The reset is selected by the same mode integer used by the read and write above.
            string cmd = string.Format("CALibration:BARosensor:PRESetdual {0}", (int)calculateMethod);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<CalibrationDataStruct> GetCalibrationBarosensorOffset()
        {
            string cmd = @"CALibration:BARosensor:OFFSet?";
            // The offset reply is parsed into the same CalibrationDataStruct type as the
            // dual-point data, by a different analyzer method.
            var responseAnalyseHandler = new AnalyseReturnValueHandler<CalibrationDataStruct>(APC2Analyzer.Instance.BarosensorOffset);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        public iResponse SetCalibrationBarosensorOffset(double offset, int year, int month, int day)
        {
            // The offset uses invariant culture formatting, the same as
            // SetCalibrationBarosensorDualData.
            string cmd = string.Format(CultureInfo.InvariantCulture, "CALibration:BARosensor:OFFSet {0}, {1}, {2}, {3}", offset, year, month, day);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse ResetCalibrationBarosensorOffset()
        {
            string cmd = @"CALibration:BARosensor:PRESetoffset";
            // Reset takes no argument, unlike the dual-point reset.
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 读取大气压传感器原始值
        /// </summary>
        public iResponse<Pressure> GetBMPOrgValue()
        {
            string cmd = @"CALibration:BARosensor:RAW?";
            // BMPOrgValue turns the raw reading reply into a Pressure.
            var responseAnalyseHandler = new AnalyseReturnValueHandler<Pressure>(APC2Analyzer.Instance.BMPOrgValue);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        #endregion

        #region 诊断

        public iResponse SetVent24V(bool value)
        {
            // Convert.ToInt16 maps true to 1 and false to 0, so SetVent24V(true) sends
            // DIAGnostic:LIQuid:COMPonent 1,1.
            string cmd = string.Format("DIAGnostic:LIQuid:COMPonent 1,{0}", Convert.ToInt16(value));
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<string> GetDeviceMedium()
        {
            string cmd = @"DIAGnostic:CONTroller:MEDium?";
            var responseAnalyseHandler = new AnalyseReturnValueHandler<string>(APC2Analyzer.Instance.DeviceMedium);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        public iResponse SetDeviceMedium(string type)
        {
            // The medium type is sent unquoted and unchanged.
            string cmd = string.Format("DIAGnostic:CONTroller:MEDium {0}", type);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<double> GetDeviceFans()
        {
            string cmd = @"DIAGnostic:FAN:STATe?";
            // DeviceFans parses the reply into a double, the same type SetDeviceFans writes.
            var responseAnalyseHandler = new AnalyseReturnValueHandler<double>(APC2Analyzer.Instance.DeviceFans);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        public iResponse SetDeviceFans(double value)
        {
            // The fan value is formatted with the invariant culture.
            string cmd = string.Format(CultureInfo.InvariantCulture, "DIAGnostic:FAN:STATe {0}", value);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<string> GetDeviceROMData()
        {
            // Reads with the fixed arguments B64,0,100,3. SetDeviceROMData writes with the
            // matching B64,0,100 prefix.
            string cmd = @"DIAGnostic:CONTroller:FRAM? B64,0,100,3";
            var responseAnalyseHandler = new AnalyseReturnValueHandler<string>(APC2Analyzer.Instance.DeviceROMData);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        public iResponse<string> GetDeviceControlROMData(int start, int length)
        {
            // start and length are inserted as decimal integers with the HEX form. For example, 10
            // and 4 give FRAM? HEX,0,10,4.
            string cmd = string.Format("DIAGnostic:CONTroller:FRAM? HEX,0,{0},{1}", start, length);
            var responseAnalyseHandler = new AnalyseReturnValueHandler<string>(APC2Analyzer.Instance.DeviceControlROMData);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        public iResponse SetDeviceROMData(string value)
        {
            // The value goes inside double quotes unchanged, so the caller supplies it already in
            // the B64 form the command names.
            string cmd = string.Format("DIAGnostic:CONTroller:FRAM B64,0,100,\"{0}\"", value);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<string> GetBumpSpeed()
        {
            // The information index 5 is fixed, and BumpSpeed extracts the result from the reply.
            string cmd = @"DIAGnostic:CONTroller:INFomation? 5";
            var responseAnalyseHandler = new AnalyseReturnValueHandler<string>(APC2Analyzer.Instance.BumpSpeed);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        public iResponse<string> GetSpeedInfo()
        {
            string cmd = @"DIAGnostic:LIQuid:RATE?";
            var responseAnalyseHandler = new AnalyseReturnValueHandler<string>(APC2Analyzer.Instance.SpeedInfo);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        public iResponse<string> GetMoudelRange()
        {
            // Sent as raw UTF-8 bytes, with the line ending written into the string, through
            // base.Execute. This bypasses OnExecute and any reply handler. The module address 129
            // is fixed.
            string cmd = "129:R:ORAN\r\n";
            iResult rpt = base.Execute(new iBinaryCommand(Encoding.UTF8.GetBytes(cmd)));
            // On success the reply bytes are decoded as UTF-8 and returned without trimming. On
            // failure the result is an empty string, but the failed iResult is still kept in the
            // list.
            if (rpt.IsCorrect)
            {
                string result = Encoding.UTF8.GetString(rpt.Data);
                return new iResponse<string>(new List<iResult>() { rpt }, result);
            }
            return new iResponse<string>(new List<iResult>() { rpt }, "");
        }

        public iResponse<string> GetMoudelTemp()
        {
            string cmd = "129:R:OTEMP\r\n";
            // Works like GetMoudelRange with OTEMP in place of ORAN, and returns an empty string
            // on failure in the same way.
            iResult rpt = base.Execute(new iBinaryCommand(Encoding.UTF8.GetBytes(cmd)));
            if (rpt.IsCorrect)
            {
                string result = Encoding.UTF8.GetString(rpt.Data);
                return new iResponse<string>(new List<iResult>() { rpt }, result);
            }
            return new iResponse<string>(new List<iResult>() { rpt }, "");
        }

        public iResponse<string> GetPressureInfo()
        {
            string cmd = @"DIAGnostic:LIQuid:SENSor?";
            // PressureInfo reduces the sensor reply to a string.
            var responseAnalyseHandler = new AnalyseReturnValueHandler<string>(APC2Analyzer.Instance.PressureInfo);
            return this.OnExecute(responseAnalyseHandler, new string[] { cmd });
        }

        public iResponse SetSelfCheck(CheckType Tpye, CheckDo doing)
        {
            // Both enums are sent as their integers. For example, values 1 and 0 give
            // DIAGnostic:CONTroller:TEST 1,0.
            string cmd = "DIAGnostic:CONTroller:TEST " + Convert.ToInt32(Tpye).ToString() + "," + Convert.ToInt32(doing).ToString();
            return this.OnExecuteCheckError(cmd);
        }

        #endregion
    }
}
