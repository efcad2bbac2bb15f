/*
 * Wraps a temperature controller device in one partial class, where each public method builds a
 * command, sends it through a base-class helper and returns an iResponse. Text commands go out
 * through OnExecute, OnExecuteCheckError, ExetuteNonQuery or the Inner* readers. Binary CPPI
 * frames are handed, together with a parser, to ElectricalTransmissionInstruction or
 * ControlTransmissionInstruction. Parsing of replies is left to AnalyzerHeap functions, so many
 * getters differ only in the analyzer they pass. A few operations chain calls: the keyboard
 * setters read the current lock state first, RTCCheck writes the clock and then reads it back, and
 * the target-temperature setters send a unit command together with the target.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Selbera.Comm.Commander;

using Selbera.Comm.Data.Common;

using Selbera.Comm.Devices.Interface;

using Selbera.Comm.Devices.ATC.Data;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Thermology;
using Selbera.Comm.Devices.PCB.Data;
using VoltagePlusMinus = Selbera.Comm.Devices.ATC.Data.VoltagePlusMinus;
using Selbera.Comm.Commander.CPPI;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 温度控制器设备
    /// </summary>
    public partial class ATCBase : SCPI_ECHO_BaseDevice,
                         IResettable,
                         IVersionStringReadable,
                         ISerialNumberModifiable,
                         IDevTypeModifiable,
                         IKeyboardLockable,
                         ISystemDateTimeModifiable
    {
        #region 电流表

        /// <summary>
        /// BTC（CPPI）获取B型Channel原始值
        /// </summary>
        public iResponse<double> CPPI_GetChBColdOriginalValue()
        {
            // Twelve readers in this file send this same frame (1, 555, bytes 0 and 2) and differ
            // only in the AnalyzerHeap function that picks their value out of the reply. Each call
            // is therefore its own device round trip.
            iCPPICommand cmd = new iCPPICommand(1, 555, new byte[] { 0, 2 });

            // AnalyzerHeap.CPPI_GetChBColdOriginalValue turns the reply into the double. The
            // analyzer is the only thing that sets this reader apart from the other 555-frame
            // readers.
            var analyzer = new AnalyseReturnValueHandler<double>(AnalyzerHeap.CPPI_GetChBColdOriginalValue);

            // ElectricalTransmissionInstruction sends the frame and applies the analyzer. Its
            // response, failures included, is returned to the caller as it comes back.
            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        /// <summary>
        /// BTC（CPPI）获取A型Channel原始值
        /// </summary>
        public iResponse<double> CPPI_GetChAOriginalValue()
        {
            iCPPICommand cmd = new iCPPICommand(1, 555, new byte[] { 0, 2 });

            // Same frame as the other channel readers; only this parser selects the ChA original
            // value.
            var analyzer = new AnalyseReturnValueHandler<double>(AnalyzerHeap.CPPI_GetChAOriginalValue);

            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        /// <summary>
        /// BTC（CPPI）获取A型Channel最终值
        /// </summary>
        public iResponse<double> CPPI_GetChAFinalValue()
        {
            iCPPICommand cmd = new iCPPICommand(1, 555, new byte[] { 0, 2 });

            // The ChA final value is extracted from the same 555 reply by a different AnalyzerHeap
            // function.
            var analyzer = new AnalyseReturnValueHandler<double>(AnalyzerHeap.CPPI_GetChAFinalValue);

            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        /// <summary>
        /// BTC（CPPI）获取B型Channel原始值
        /// </summary>
        public iResponse<double> CPPI_GetChBOriginalValue()
        {
            iCPPICommand cmd = new iCPPICommand(1, 555, new byte[] { 0, 2 });

            // Identical request to CPPI_GetChBColdOriginalValue. The two methods differ only in
            // which AnalyzerHeap parser reads the reply.
            var analyzer = new AnalyseReturnValueHandler<double>(AnalyzerHeap.CPPI_GetChBOriginalValue);

            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        /// <summary>
        /// BTC（CPPI）获取B型Channel最终值
        /// </summary>
        public iResponse<double> CPPI_GetChBFinalValue()
        {
            iCPPICommand cmd = new iCPPICommand(1, 555, new byte[] { 0, 2 });

            // The ChB final value comes from the shared 555 reply through its own parser.
            var analyzer = new AnalyseReturnValueHandler<double>(AnalyzerHeap.CPPI_GetChBFinalValue);

            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        /// <summary>
        /// BTC（CPPI）获取电表温度
        /// </summary>
        /// <returns></returns>
        public iResponse<double> CPPI_GetEleCtricityTemperature()
        {
            iCPPICommand cmd = new iCPPICommand(1, 555, new byte[] { 0, 2 });

            // The meter temperature is also taken from the 555 reply rather than from a separate
            // frame.
            var analyzer = new AnalyseReturnValueHandler<double>(AnalyzerHeap.CPPI_GetEleCtricityTemperature);

            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        /// <summary>
        /// BTC（CPPI）获取6V电压
        /// </summary>
        public iResponse<double> CPPI_Get6Voltage()
        {
            iCPPICommand cmd = new iCPPICommand(1, 555, new byte[] { 0, 2 });

            // The 6V reading uses the same frame; only the analyzer changes.
            var analyzer = new AnalyseReturnValueHandler<double>(AnalyzerHeap.CPPI_Get6Voltage);

            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        #endregion 电流表

        #region 电压表

        /// <summary>
        /// 获取24V开合指令，返回OpenCloseState.Open和OpenCloseState.Close
        /// </summary>
        public iResponse<OpenCloseState> CPPI_Get24VOpenCloseState()
        {
            // Frame 915 with an empty payload is used only by this reader in this file. The
            // analyzer maps the reply to OpenCloseState.
            iCPPICommand cmd = new iCPPICommand(1, 915, new byte[0]);

            var analyzer = new AnalyseReturnValueHandler<OpenCloseState>(AnalyzerHeap.CPPI_Get24VOpenCloseState);

            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        /// <summary>
        /// 设置24V开合指令，传入OpenCloseState.Open和OpenCloseState.Close
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public iResponse CPPI_Set24VOpenCloseState(OpenCloseState value)
        {
            iCPPICommand dataToDevice;
            // Only Close maps to payload byte 0. Open, and any other enum value, sends byte 1.
            if (value == OpenCloseState.Close)
                dataToDevice = new iCPPICommand(1, 914, new byte[] { 0 });
            else
                dataToDevice = new iCPPICommand(1, 914, new byte[] { 1 });

            // This frame is not sent through ElectricalTransmissionInstruction. The command's Data
            // is Base64-encoded and placed in quotes inside a DIAGnostic:ElECtricity:COMMand text
            // command.
            string scpi = string.Format("DIAGnostic:ElECtricity:COMMand \"{0}\"", Convert.ToBase64String(dataToDevice.Data));

            // This is the only call in this file that passes an explicit iPolicy to
            // OnExecuteCheckError. The reply is checked for errors but not parsed into a value.
            return base.OnExecuteCheckError(new iPolicy(3000, 400, 3), scpi);
        }

        /// <summary>
        /// 获取24V ChA的电压值，ControlTransmissionInstruction方式
        /// </summary>
        /// <returns></returns>
        public iResponse<double> CPPI_Get24VChAValue()
        {
            iCPPICommand cmd = new iCPPICommand(1, 555, new byte[] { 0, 2 });

            // Goes through ElectricalTransmissionInstruction with the shared 555 frame. The ChA
            // voltage is chosen by the analyzer alone.
            var analyzer = new AnalyseReturnValueHandler<double>(AnalyzerHeap.CPPI_Get24VChAValue);

            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        /// <summary>
        /// 获取24V ChB的电压值，ControlTransmissionInstruction方式
        /// </summary>
        /// <returns></returns>
        public iResponse<double> CPPI_Get24VChBValue()
        {
            iCPPICommand cmd = new iCPPICommand(1, 555, new byte[] { 0, 2 });

            // Same request as CPPI_Get24VChAValue; AnalyzerHeap.CPPI_Get24VChBValue extracts
            // channel B instead.
            var analyzer = new AnalyseReturnValueHandler<double>(AnalyzerHeap.CPPI_Get24VChBValue);


            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        /// <summary>
        /// 根据点位获取24V电压值，ControlTransmissionInstruction方式
        /// </summary>
        /// <returns></returns>
        public iResponse<double> CPPI_Get24Voltage()
        {
            iCPPICommand cmd = new iCPPICommand(1, 555, new byte[] { 0, 2 });

            // A third 24V reader on the same frame, set apart only by
            // AnalyzerHeap.CPPI_Get24Voltage.
            var analyzer = new AnalyseReturnValueHandler<double>(AnalyzerHeap.CPPI_Get24Voltage);

            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        /// <summary>
        /// 获取2_5V电压，ControlTransmissionInstruction方式
        /// </summary>
        /// <returns></returns>
        public iResponse<double> CPPI_Get2_5VNegative()
        {
            // Thin wrapper that fixes the polarity to Negative; all of the work happens in
            // CPPI_Get2_5Voltage.
            return CPPI_Get2_5Voltage(VoltagePlusMinus.Negative);
        }

        /// <summary>
        /// 获取2_5V电压，ControlTransmissionInstruction方式
        /// </summary>
        /// <returns></returns>
        public iResponse<double> CPPI_Get2_5VPositive()
        {
            // Thin wrapper that fixes the polarity to Positive.
            return CPPI_Get2_5Voltage(VoltagePlusMinus.Positive);
        }

        /// <summary>
        /// 获取2_5V电压，ControlTransmissionInstruction方式
        /// </summary>
        /// <returns></returns>
        public iResponse<double> CPPI_Get2_5Voltage(VoltagePlusMinus value)
        {
            iCPPICommand cmd = new iCPPICommand(1, 555, new byte[] { 0, 2 });

            // The lambda captures value, so the single AnalyzerHeap.CPPI_Get2_5Voltage parser
            // knows which polarity to extract from the same 555 reply.
            var analyzer = new AnalyseReturnValueHandler<double>((output) => AnalyzerHeap.CPPI_Get2_5Voltage(output, value));

            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        /// <summary>
        /// 获取5V电压
        /// </summary>
        /// <returns></returns>
        public iResponse<double> CPPI_Get5VPositive()
        {
            // Wrapper that passes Positive to CPPI_Get5Voltage.
            return CPPI_Get5Voltage(VoltagePlusMinus.Positive);
        }

        /// <summary>
        /// 获取5V电压
        /// </summary>
        /// <returns></returns>
        public iResponse<double> CPPI_Get5VNegative()
        {
            // Wrapper that passes Negative to CPPI_Get5Voltage.
            return CPPI_Get5Voltage(VoltagePlusMinus.Negative);
        }

        /// <summary>
        /// 获取5V电压
        /// </summary>
        /// <returns></returns>
        public iResponse<double> CPPI_Get5Voltage(VoltagePlusMinus value)
        {
            iCPPICommand cmd = new iCPPICommand(1, 555, new byte[] { 0, 2 });

            // As with the 2.5V reader, the captured polarity is forwarded to the parser on every
            // call.
            var analyzer = new AnalyseReturnValueHandler<double>(
                (output) => AnalyzerHeap.CPPI_Get5Voltage(output, value));

            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        #endregion 电压表

        #region 电控部分宽指令

        /// <summary>
        /// 获取电控技术相关信息 FirwmareVersion,HardWareVersion
        /// </summary>
        /// <returns>返回FirwmareVersion或HardWareVersion的ASCII码字符串</returns>
        public iResponse<string> CPPI_GetElectricalVersion()
        {
            // Frame 6 with no payload. CPPI_GetControllerVersion builds the same frame but sends
            // it by a different path and parses it differently.
            var cmd = new iCPPICommand(1, 6, new byte[0]);

            // The parser turns the reply into the version string, which is passed back as text.
            var analyzer = new AnalyseReturnValueHandler<string>(AnalyzerHeap.CPPI_GetElectricalVersion);

            //执行命令 
            return this.ElectricalTransmissionInstruction(cmd, analyzer);
        }

        /// <summary>
        /// 获取控制技术相关信息 FirwmareVersion,HardWareVersion
        /// </summary>
        /// <returns>返回FirwmareVersion或HardWareVersion的ASCII码字符串</returns>
        public iResponse<string> CPPI_GetControllerVersion()
        {
            var cmd = new iCPPICommand(1, 6, new byte[0]);

            //执行命令 
            var analyzer = new AnalyseReturnValueHandler<string>(AnalyzerHeap.CPPI_GetControllerVersion);

            

            // The only method in this file that uses ControlTransmissionInstruction. The same
            // frame 6 request therefore travels the control path instead of the electrical one.
            return this.ControlTransmissionInstruction(cmd, analyzer);
        }

        #endregion 电控部分宽指令

        /// <summary>
        /// 获取版本信息
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetVersion()
        {
            string scpi = "DIAGnostic:VERSion?";
            // InnerGetString is the shared text reader behind most string getters in this class.
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 获取序列号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetSerialNumber()
        {
            string scpi = "DIAGnostic:IDN?";
            // Unlike GetVersion, this reply goes through AnalyzerHeap.GetSerialNumber instead of
            // InnerGetString.
            var analyzer = new AnalyseReturnValueHandler<string>(AnalyzerHeap.GetSerialNumber);

            return this.OnExecute(analyzer, scpi);
        }

        /// <summary>
        /// 设置序列号，6个字符的设备序列号
        /// </summary>
        public iResponse SetSerialNumber(string SN)
        {
            // SN is appended as given after one space, with no check of its length or characters.
            // For example, "AB1234" sends DIAGnostic:IDN AB1234.
            string scpi = "DIAGnostic:IDN " + SN;

            return base.OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 获取设备型号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetDevType()
        {
            string scpi = "DIAGnostic:MODel?";
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 设置设备型号
        /// </summary>
        public iResponse SetDevType(string devType)
        {
            // devType is appended unchanged. An empty string leaves just the command word followed
            // by a space.
            string scpi = "DIAGnostic:MODel " + devType;

            return base.OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 获取控制器的内部计算机的软件版本号。返回内部iVersion类型
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetiVersion_Controller()
        {
            string scpi = "SYSTem:VERSion? \"CONTroller:FIRMware\"";
            // Most version queries below come in pairs: the iVersion getter parses the reply
            // through InnerGetiVersion, and the string getter sends the same query through
            // InnerGetString.
            return InnerGetiVersion(scpi);
        }

        /// <summary>
        /// 获取控制器的内部计算机的软件版本号，返回字符串
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetVersion_Controller()
        {
            string scpi = "SYSTem:VERSion? \"CONTroller:FIRMware\"";
            // Same query as GetiVersion_Controller, returned as text.
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 获取物理硬件版本号 返回内部iVersion类型
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetHardiVersion_Controller()
        {
            string scpi = "SYSTem:VERSion? \"CONTroller:HARDware\"";
            // The quoted argument selects the controller's hardware version instead of its
            // firmware.
            return InnerGetiVersion(scpi);
        }

        /// <summary>
        /// 获取物理硬件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHardVersion_Controller()
        {
            string scpi = "SYSTem:VERSion? \"CONTroller:HARDware\"";
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 获取电控的内部计算机的软件版本号 返回内部iVersion类型
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetiVersion_Electricity()
        {
            string scpi = "SYSTem:VERSion? \"ElECtricity:FIRMware\"";
            // Electricity firmware version, parsed into iVersion.
            return InnerGetiVersion(scpi);
        }

        /// <summary>
        /// 获取电控的内部计算机的软件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetVersion_Electricity()
        {
            string scpi = "SYSTem:VERSion? \"ElECtricity:FIRMware\"";
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 获取物理硬件版本号 返回内部iVersion类型
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetHardiVersion_Electricity()
        {
            string scpi = "SYSTem:VERSion? \"ElECtricity:HARDware\"";
            // Electricity hardware version, parsed into iVersion; the string variant follows.
            return InnerGetiVersion(scpi);
        }

        /// <summary>
        /// 获取物理硬件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHardVersion_Electricity()
        {
            string scpi = "SYSTem:VERSion? \"ElECtricity:HARDware\"";
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 获取控制应用程序的内部计算机的软件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetiVersion_Application()
        {
            string scpi = "SYSTem:VERSion? \"APPLication\"";
            // Only the iVersion form exists for the application version in this file.
            return InnerGetiVersion(scpi);
        }

        /// <summary>
        /// 获取驱动压力板的软件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetDDLibVersion_P()
        {
            string scpi = "SYSTem:VERSion? \"DDLib-P\"";
            // The quoted argument of SYSTem:VERSion? selects the component whose version is
            // reported, here DDLib-P.
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 获取驱动温控板的软件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetDDLibVersion_T()
        {
            string scpi = "SYSTem:VERSion? \"DDLib-T\"";
            // Same query form as GetDDLibVersion_P with the DDLib-T argument.
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 设置标准状态使能寄存器（*ESE<enable value>）
        /// </summary>
        /// <returns></returns>
        public iResponse SetUpRegister(int enableValue)
        {
            // enableValue is written as a plain decimal integer, so 32 gives "*ESE 32".
            string scpi = string.Format("*ESE {0}", enableValue);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 读取标准状态使能寄存器
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetRegister()
        {
            string scpi = "*ESE?";
            // Reads back the enable mask set by SetUpRegister, as text.
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 读取并清除标准状态寄存器
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetandClearRsgister()
        {
            string scpi = "*ESR?";
            // *ESR? is the IEEE 488.2 event status query; the device clears the register as part
            // of answering it.
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 清除状态寄存器
        /// </summary>
        /// <returns></returns>
        public iResponse ClearRegister()
        {
            var errors = new List<iResult>();

            // Uses ExetuteNonQuery directly instead of OnExecuteCheckError. The response therefore
            // wraps just this one iResult.
            iResult item = this.ExetuteNonQuery("*CLS");

            errors.Add(item);

            return new iResponse(errors);
        }

        /// <summary>
        /// 读取固化产品标志
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetInstrumentLogo()
        {
            // *IDN? is the standard identification query; its reply is returned as text.
            string scpi = "*IDN?";
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 当所有排队指令执行完毕后，设置标准状态寄存器的Bit0=1
        /// </summary>
        /// <returns></returns>
        public iResponse<string> OperationComplete()
        {
            string scpi = "*OPC";
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 读取操作完成请求，当所有排队指令执行完毕后，就发送ASCII字符1，就是返回字符是1
        /// </summary>
        /// <returns></returns>
        public iResponse<string> OperationCompletes()
        {
            string scpi = "*OPC?";
            // The reply text is returned unparsed, so callers compare the string themselves.
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 服务请求状态
        /// </summary>
        /// <returns></returns>
        public iResponse SetStatusRegister(int enableValue)
        {
            string scpi = string.Format("*SRE {0}", enableValue);
            // Writes the service request enable mask as a decimal integer, for example 16 gives
            // "*SRE 16".
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 读取服务请求寄存器
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetStatusRegister()
        {
            string scpi = "*SRE?";
            // Reads back the mask set by SetStatusRegister.
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 读取状态字节寄存器
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetRegisterValue()
        {
            string scpi = "*STB?";
            // *STB? reads the status byte; the value comes back as text, not as a number.
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 设备不允许执行任何新的指令，直到所有队列中的前面指令执行完全结束为止
        /// </summary>
        /// <returns></returns>
        public iResponse<string> WaitOperationComplete()
        {
            string scpi = "*WAI";
            return InnerGetString(scpi);
        }

        #region ISystemDateTimeModifiable接口实现

        /// <summary>
        /// 获取标准指令集的日期，返回值请参考Chapter PhysicalConstants CommonDateFormat
        /// 如：2013,01,01
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetSystemDate()
        {
            string scpi = "SYSTem:DATE?";

            // AnalyzerHeap.GetSystemDate converts the comma-separated date reply into a DateTime.
            var analyzer = new AnalyseReturnValueHandler<DateTime>(AnalyzerHeap.GetSystemDate);

            return this.OnExecute(analyzer, scpi);
        }

        /// <summary>
        /// 设置标准指令集的日期，传入DateTime类型
        /// </summary>
        /// <returns></returns>
        public iResponse SetSystemDate(DateTime dateTime)
        {
            // The parts are joined with commas and no zero padding, so 5 Jan 2013 becomes
            // "2013,1,5". The time part of dateTime is not sent.
            string date = dateTime.Year + "," + dateTime.Month + "," + dateTime.Day;

            string scpi = "SYSTem:DATE " + date;

            return base.OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 获取标准指令集的时间，返回值请参考Chapter PhysicalConstants CommonTimeFormat
        /// 如：13,10,30
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetSystemTime()
        {
            string scpi = "SYSTem:TIME?";

            var analyzer = new AnalyseReturnValueHandler<DateTime>(AnalyzerHeap.GetSystemTime);

            // The time reply is turned into a DateTime by AnalyzerHeap.GetSystemTime.
            return this.OnExecute(analyzer, scpi);
        }

        /// <summary>
        /// 设置标准指令集的时间，传入DateTime类型
        /// </summary>
        /// <returns></returns>
        public iResponse SetSystemTime(DateTime dateTime)
        {
            // No zero padding here either: 9:05:03 becomes "9,5,3". The date part of dateTime is
            // ignored.
            string time = dateTime.Hour + "," + dateTime.Minute + "," + dateTime.Second;

            string scpi = "SYSTem:TIME " + time;

            return base.OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 设置生产日期
        /// </summary>
        /// <returns></returns>
        public iResponse SetManufactureDate(DateTime dateTime)
        {
            // Uses hyphens instead of commas and no padding, so 5 Jan 2013 gives "DIAGnostic:HOST
            // MfrDate,2013-1-5".
            string date = dateTime.Year + "-" + dateTime.Month + "-" + dateTime.Day;

            string scpi = "DIAGnostic:HOST MfrDate," + date;

            return base.OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 获取生产日期
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetManufactureDate()
        {
            string scpi = "DIAGnostic:HOST? MfrDate";

            // The method group AnalyzerHeap.GetDate is passed straight to OnExecute, which uses it
            // to parse the MfrDate reply.
            return this.OnExecute(AnalyzerHeap.GetDate, scpi);
        }

        /// <summary>
        /// 获取系统当前日期与时间
        /// </summary>
        /// <returns>返回DateTime结果</returns>
        public iResponse<DateTime> GetSystemDateTime()
        {
            string scpi1 = "SYSTem:DATE?";

            string scpi2 = "SYSTem:TIME?";

            // Both queries and the count 2 go to a single OnExecute call. Its analyzer,
            // GetSystemDateTimeSelbera, builds one DateTime from the date and time replies.
            return this.OnExecute(AnalyzerHeap.GetSystemDateTimeSelbera, 2, scpi1, scpi2);
        }

        /// <summary>
        /// 设置系统日期与时间，传入DateTime类型
        /// 调用的底层SCPI命令：SYSTEM:RTC 2012-10-17 15:33:14
        /// </summary>
        public iResponse SetSystemDateTime(DateTime dateTime)
        {
            // The text inside the quotes uses a fixed year-month-day 24-hour format, independent
            // of the current thread culture.
            string scpi = "SYSTem:RTC \"" + dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "\"";

            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 时间核查
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public iResponse RTCCheck(DateTime time)
        {
            // Writes the given time first, then reads the device clock back with GetSystemDateTime
            // for the comparison below.
            this.SetSystemDateTime(time);
            var item = this.GetSystemDateTime();
            // The read-back time is compared with the local DateTime.Now, not with the time
            // argument. A device clock 5 s ahead or behind passes, and one 25 s off fails.
            if (Math.Abs((item.Result - DateTime.Now).TotalSeconds) < TimeSpan.FromSeconds(20).TotalSeconds
                && Math.Abs((item.Result - DateTime.Now).TotalSeconds) > TimeSpan.FromSeconds(0).TotalSeconds)
            {
                return new iResponse();
            }
            else
            {
                // A difference outside the window yields Fault5000 with an empty result list.
                return new iResponse(new List<iResult>(), iErrorCode.Fault5000);
            }
        }

        #endregion ISystemDateTimeModifiable接口实现

        #region IKeyboardLockable接口实现

        /// <summary>
        /// 设置键盘状态
        /// </summary>
        /// <param name="state">Open=解锁，Close=锁定</param>
        public iResponse SetKeyboardState(OpenCloseState state)
        {
            // errors becomes the content of the Fault4000 response; none of the branches that send
            // a command return it.
            var errors = new List<iResult>();
            iResponse response;
            string parameter = string.Empty;
            if (state == OpenCloseState.Open)
            {
                // For Open, an already-unlocked keyboard returns the check result at once, and no
                // KLOCk command is sent.
                response = this.IsKeyboardUnlocked();
                if (response.IsCorrect) { return response; }
                parameter = "1";
                errors.AddRange(response.Content);
            }
            else if (state == OpenCloseState.Close)
            {
                // For Close, the same shortcut applies when the keyboard is already locked;
                // otherwise the parameter is 0.
                response = this.IsKeyboardLocked();
                if (response.IsCorrect) { return response; }
                parameter = "0";
                errors.AddRange(response.Content);
            }
            else
            {
                // Any state other than Open or Close is refused with Fault4000 before the device
                // is queried or written.
                return new iResponse(errors, iErrorCode.Fault4000);
            }

            // Example: locking an unlocked keyboard reads the state, IsKeyboardLocked reports
            // Fault3003, and then SYSTem:KLOCk 0 is sent. Here 1 means unlock and 0 means lock.
            string scpi = "SYSTem:KLOCk " + parameter;

            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 键盘锁定
        /// </summary>
        public iResponse LockKeyboard()
        {
            // Wrapper that requests Close, which SetKeyboardState maps to parameter 0.
            return this.SetKeyboardState(OpenCloseState.Close);
        }

        /// <summary>
        /// 键盘解锁
        /// </summary>
        public iResponse UnlockKeyboard()
        {
            // Wrapper that requests Open, which SetKeyboardState maps to parameter 1.
            return this.SetKeyboardState(OpenCloseState.Open);
        }

        /// <summary>
        /// 获取键盘状态
        /// </summary>
        public iResponse<OpenCloseState> GetKeyboardState()
        {
            string scpi = "SYSTem:KLOCk?";
            // InnerGetOpenCloseState parses the KLOCk? reply into OpenCloseState, which
            // IsKeyboardLocked and IsKeyboardUnlocked rely on.
            iResponse<OpenCloseState> response = InnerGetOpenCloseState(scpi);
            if (response.Result == OpenCloseState.Open)
                response.Result = OpenCloseState.Open;
            else if (response.Result == OpenCloseState.Close)
                response.Result = OpenCloseState.Close;
            return response;
        }

        /// <summary>
        /// 判断键盘是否锁定
        /// </summary>
        public iResponse IsKeyboardLocked()
        {
            // A successful read of Close returns a plain response carrying the read's content, and
            // a read of any other state gives Fault3003. A failed read passes its own error code
            // through.
            var result = this.GetKeyboardState();
            if (result.IsCorrect)
            {
                if (result.Result == OpenCloseState.Close)
                {
                    return new iResponse(result.Content);
                }
                else
                {
                    return new iResponse(result.Content, iErrorCode.Fault3003);
                }
            }
            else
            {
                return new iResponse(result.Content, result.ErrorCode);
            }
        }

        /// <summary>
        /// 判断键盘是否已解锁
        /// </summary>
        /// <returns></returns>
        public iResponse IsKeyboardUnlocked()
        {
            // Mirror of IsKeyboardLocked: only a successful read of Open counts as unlocked, and
            // any other state gives Fault3003.
            var result = this.GetKeyboardState();
            if (result.IsCorrect)
            {
                if (result.Result == OpenCloseState.Open)
                {
                    return new iResponse(result.Content);
                }
                else
                {
                    return new iResponse(result.Content, iErrorCode.Fault3003);
                }
            }
            else
            {
                return new iResponse(result.Content, result.ErrorCode);
            }
        }

        #endregion IKeyboardLockable接口实现

        #region IResettable接口实现

        /// <summary>
        /// 重设，将其他值设为出厂默认值
        /// </summary>
        public iResponse Reset()
        {
            var errors = new List<iResult>();

            // *RST is sent with ExetuteNonQuery, so the response wraps only that single result and
            // no separate error check is made.
            iResult item = this.ExetuteNonQuery("*RST");

            errors.Add(item);

            return new iResponse(errors);
        }

        #endregion IResettable接口实现

        #region new method defined

        /// <summary>
        /// 设置控温的开/关
        /// </summary>
        public iResponse SetDeviceSwitchState(OpenCloseState switchState)
        {
            string scpi = "0";

            // Only Open sends 1; Close and any other value keep the default 0.
            if (switchState == OpenCloseState.Open) scpi = "1";

            scpi = "SYSTem:STATe " + scpi;

            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 获取控温的开/关
        /// </summary>
        public iResponse<OpenCloseState> GetDeviceSwitchState()
        {
            string scpi = "SYSTem:STATe?";

            // AnalyzerHeap.GetDeviceSwitchState maps the SYSTem:STATe? reply to OpenCloseState.
            var analyzer = new AnalyseReturnValueHandler<OpenCloseState>(AnalyzerHeap.GetDeviceSwitchState);

            return this.OnExecute(analyzer, scpi);
        }

        /// <summary>
        /// 温度控制立即重启，使单机全自动批测自检等流程顺利执行
        /// </summary>
        /// <returns></returns>
        public iResponse SetRestart()
        {
            string scpi = "DIAGnostic:SYSTem:REBoot";
            // Sent with plain OnExecute rather than the OnExecuteCheckError variant that the other
            // setters in this file use.
            return this.OnExecute(scpi);
        }

        #endregion new method defined

        #region new method defined 0820

        /// <summary>
        /// 设置启停自检
        /// </summary>
        public iResponse SetSelfCheckState(OpenCloseState switchState)
        {
            string scpi = "0";

            // As in SetDeviceSwitchState, only Open sends 1 and every other value sends 0.
            if (switchState == OpenCloseState.Open) scpi = "1";

            scpi = "DIAGnostic:DIAGnosis " + scpi;

            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 获取设备语言
        /// </summary>
        /// <returns></returns>
        public iResponse<MachineLanguages> GetLanguage()
        {
            string scpi = "DIAGnostic:LANGuage?";

            // AnalyzerHeap.GetDeviceLanguage maps the reply to MachineLanguages.
            var analyzer = new AnalyseReturnValueHandler<MachineLanguages>(AnalyzerHeap.GetDeviceLanguage);

            return this.OnExecute(analyzer, scpi);
        }

        /// <summary>
        /// 设置设备语言
        /// </summary>
        /// <param name="lang">语言</param>
        public iResponse SetLanguage(MachineLanguages lang, OpenCloseState restartSwitch)
        {
            string scpi = string.Empty;

            // Only zh_CN selects zh-CN, and every other language sends en-US. restartSwitch is
            // written as its enum's integer value through Convert.ToInt32.
            if (lang == MachineLanguages.zh_CN)
                scpi = string.Format("DIAGnostic:LANGuage zh-CN,{0}", Convert.ToInt32(restartSwitch));
            else
                scpi = string.Format("DIAGnostic:LANGuage en-US,{0}", Convert.ToInt32(restartSwitch));

            return this.OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 获取设备系统主题
        /// </summary>
        /// <returns></returns>
        public iResponse<SystemThemeModel> GetSystemTheme()
        {
            string scpi = "DISPlay:THEMe?";

            // AnalyzerHeap.GetThemeModel maps the reply to SystemThemeModel.
            var analyzer = new AnalyseReturnValueHandler<SystemThemeModel>(AnalyzerHeap.GetThemeModel);

            return this.OnExecute(analyzer, scpi);
        }

        /// <summary>
        /// 设置设备系统主题
        /// </summary>
        /// <param name="model">主题类别</param>
        public iResponse SetSystemTheme(SystemThemeModel model, OpenCloseState restartSwitch)
        {
            string scpi = string.Empty;
            // Only Light sends Light, and every other model sends Dark. The restart switch is
            // written as its integer value, as in SetLanguage.
            if (model == SystemThemeModel.Light)
                scpi = string.Format("DISPlay:THEMe Light,{0}", Convert.ToInt32(restartSwitch));
            else
                scpi = string.Format("DISPlay:THEMe Dark,{0}", Convert.ToInt32(restartSwitch));

            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 进入强制工作模式
        /// </summary>
        /// <returns></returns>
        public iResponse EntryForwardForm()
        {
            // Switches forward form on with the argument 1; QuitForwardForm sends 0.
            string scpi = "DIAGnostic:FORWardform 1";

            return this.OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 退出强制工作模式
        /// </summary>
        /// <returns></returns>
        public iResponse QuitForwardForm()
        {
            string scpi = "DIAGnostic:FORWardform 0";

            return this.OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 获取强制工作开关状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetForwardFormState()
        {
            string scpi = "DIAGnostic:FORWardform?";
            // The method group AnalyzerHeap.GetForwardState parses the reply into OpenCloseState.
            return this.OnExecute(AnalyzerHeap.GetForwardState, scpi);
        }

        /// <summary>
        /// 设置强制工作的温度值
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public iResponse SetForwardFormValue(Temperature t)
        {
            // The value is written with DoubleToICString, the unit as its enum name.
            string scpi = string.Format("DIAGnostic:FORWardform:VALue {0},{1}", DataConverter.DoubleToICString(t.Value), t.Unit.ToString());

            return this.OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 锁定切换强制工作
        /// </summary>
        /// <returns></returns>
        public iResponse LockForwardForm()
        {
            // 1 locks and 0 unlocks switching of forward form, matching UnLockFordwardForm below.
            string scpi = "DIAGnostic:LOCKforward 1";

            return this.OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 解锁切换强制工作
        /// </summary>
        /// <returns></returns>
        public iResponse UnLockFordwardForm()
        {
            string scpi = "DIAGnostic:LOCKforward 0";

            return this.OnExecuteCheckError(scpi);
        }

        #endregion new method defined 0820

        #region new method defined 0901

        #region 温度控制相关指令

        /// <summary>
        /// 获取设备额定控温温度范围
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureRange> GetRatedControlRange()
        {
            string scpi = "SOURce:TEMPerature:CLIMit?";
            // InnerGetTemperatureRange parses the CLIMit? reply into a TemperatureRange.
            return InnerGetTemperatureRange(scpi);
        }

        /// <summary>
        /// 获取温区设置工作范围及状态
        /// </summary>
        /// <returns>返回设置范围状态，True或是False，温度范围。</returns>
        public iResponse<bool> GetSetTemperatureRange(out TemperatureRange range)
        {
            string scpi = "SOURce:TEMPerature:SLIMit?";

            // range is set to Empty first, so every early return leaves the out parameter
            // assigned.
            range = TemperatureRange.Empty;

            iResponse<string> ic = this.OnExecute(scpi);

            // A failed query is returned with its own error code, and range stays Empty.
            if (!ic.IsCorrect)
                return new iResponse<bool>(ic.Content, ic.ErrorCode);

            // The reply is read as flag,lower,upper,unitID. For example, "1,-20.5,150,<unit id>"
            // gives Result true and, if the unit ID is known, a range from -20.5 to 150.
            var parameters = ic.Result.Split(',');

            // Fewer than four fields yields Fault2003; any fields after the fourth are ignored.
            if (parameters.Length < 4)
                return new iResponse<bool>(ic.Content, iErrorCode.Fault2003);

            // Result is true only when the first field is exactly "1". "0", " 1" or any other text
            // gives false.
            iResponse<bool> response = new iResponse<bool>(ic.Content, true, iErrorCode.Empty, true)
                                           {Result = parameters[0].Equals("1")};

            string[] range_para = new string[3];

            // Copies fields 1 to 3 (lower, upper, unit ID) into range_para at positions 0 to 2.
            Array.Copy(parameters, 1, range_para, 0, 3);

            Unit unit = TemperatureUnit.unknown;

            // An unknown unit ID returns the flag result with range left Empty, and no error is
            // reported.
            if (!GetUnitByID(range_para[2], out unit)) return response;

            double lower, higher;

            // Both bounds must parse with iAnalyzer.ICStringToDouble. If either fails, range stays
            // Empty, but the response is still returned.
            if (iAnalyzer.ICStringToDouble(range_para[0], out lower)
                && iAnalyzer.ICStringToDouble(range_para[1], out higher))
                range = new TemperatureRange(lower, higher, unit);

            return response;
        }

        /// <summary>
        /// 设定目标温度
        /// </summary>
        /// <param name="t"></param>
        public iResponse SetTargetTemperature(Temperature t)
        {
            // The value is formatted by DoubleToICString with 7 as its second argument and
            // followed by the unit ID from GetUnitID.
            string scpi = "SOURce:TEMPerature:TARGet " + DataConverter.DoubleToICString(t.Value, 7) + "," + GetUnitID(t.Unit);
            string setUnit = string.Format("UNIT:TEMPerature {0}", GetUnitID(t.Unit));

            // Both commands go in one OnExecuteCheckError call: the target first, then
            // UNIT:TEMPerature with the same unit ID.
            return OnExecuteCheckError(scpi, setUnit);
        }

        /// <summary>
        /// 设定目标温度及升温速率 指定速率值，单位是针对目标温度的单位
        /// </summary>
        /// <param name="t"></param>
        /// <param name="slew"></param>
        public iResponse SetTargetTemperature(Temperature t, Temperature slew)
        {
            // The slew is converted to the target's unit before it is rounded to 3 decimals below,
            // so 1.23456 becomes 1.235.
            Temperature slew2 = slew.ToUnit(t.Unit);
            // The third field, 1, marks an absolute rate; the percentage overload sends 0 in that
            // position.
            string scpi = string.Format("SOURce:TEMPerature:STATus:CONTrol {0},{1},{2},{3}",
                                        DataConverter.DoubleToICString(t.Value, 7), GetUnitID(t.Unit), 1, DataConverter.DoubleToICString(Math.Round(slew2.Value, 3)));
            string setUnit = string.Format("UNIT:TEMPerature {0}", GetUnitID(t.Unit));

            return OnExecuteCheckError(scpi, setUnit);
        }

        /// <summary>
        /// 设定目标温度及升温速率 指定速率百份比
        /// </summary>
        /// <param name="t"></param>
        /// <param name="slewPercent"></param>
        public iResponse SetTargetTemperature(Temperature t, double slewPercent)
        {
            // The percentage is rounded to 2 decimals, so 12.3456 becomes 12.35, and it is not
            // converted to any unit.
            string scpi = string.Format("SOURce:TEMPerature:STATus:CONTrol {0},{1},{2},{3}",
                                        DataConverter.DoubleToICString(t.Value, 7), GetUnitID(t.Unit), 0, DataConverter.DoubleToICString(Math.Round(slewPercent, 2)));
            string setUnit = string.Format("UNIT:TEMPerature {0}", GetUnitID(t.Unit));

            return OnExecuteCheckError(scpi, setUnit);
        }

        /// <summary>
        /// 获取当前设定的目标温度
        /// </summary>
        /// <returns></returns>
        public iResponse<Temperature> GetCurrentSetTemperature()
        {
            string scpi = "SOURce:TEMPerature:TARGet?";

            // InnerGetTemperature parses the TARGet? reply into a Temperature with its unit.
            return InnerGetTemperature(scpi);
        }

        /// <summary>
        /// 获取控温信息
        /// </summary>
        /// <returns></returns>
        public iResponse<ControllingTemperatureSettings> GetControllingTemperatureSettings()
        {
            string scpi = "SOURce:TEMPerature:OPTions?";

            // The lambda forwards the raw reply to AnalyzerHeap.GetControllingTemperatureSettings.
            var analyzer = new AnalyseReturnValueHandler<ControllingTemperatureSettings>(v => AnalyzerHeap.GetControllingTemperatureSettings(v));

            return this.OnExecute(analyzer, scpi);
        }

        /// <summary>
        /// 设置控温信息
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public iResponse SetControllingTemperatureSettings(ControllingTemperatureSettings settings)
        {
            // Eleven fields in this order: unit ID, stability, duration, deviation, slew type as
            // int, slew value, limit flag, lower limit, upper limit, control method as int and air
            // flag. The slew value is PercentOfSlewrate when the type is Percent, otherwise
            // Slewrate.Value. When EnabledSetPointLimit is false, the flag and both limits are
            // sent as 0 and SetPointRange is not read.
            string scpi = string.Format("SOURce:TEMPerature:OPTions {0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}"
                                        , GetUnitID(settings.Unit)
                                        , DataConverter.DoubleToICString(settings.Stability.Value, 7)
                                        , settings.StabilityDurationTime
                                        , DataConverter.DoubleToICString(settings.ControlDeviation.Value, 7)
                                        , (int) settings.SlewrateType
                                        , DataConverter.DoubleToICString(settings.SlewrateType == SlewrateValueType.Percent
                                               ? settings.PercentOfSlewrate
                                               : settings.Slewrate.Value)
                                        , settings.EnabledSetPointLimit ? "1" : "0"
                                        , settings.EnabledSetPointLimit ? DataConverter.DoubleToICString(settings.SetPointRange.LowerValue, 7) : "0"
                                        , settings.EnabledSetPointLimit ? DataConverter.DoubleToICString(settings.SetPointRange.UpperValue, 7) : "0"
                                        , (int) settings.ControlMethod
                                        , settings.AirValueState ? "1" : "0");

            // Sent as a single error-checked command. Unlike SetTargetTemperature, no separate
            // UNIT:TEMPerature command follows.
            return OnExecuteCheckError(scpi);
        }

        #endregion 温度控制相关指令

        #endregion new method defined 0901
    }
}
