  /*
   * Adds the diagnostic, electric-control, pump, valve, screen-check, logo and HART commands to
   * APC2Base. Each public method builds an SCPI-style text command and hands it to an inherited
   * helper: OnExecute, OnExecuteCheckError, InnerGetString, InnerGetDouble or InnerGetCheckState.
   * Queries also pass an Analyse* parser that turns the reply strings into the typed result, and
   * some calls supply their own iPolicy in place of the default. Arguments are encoded as numbers,
   * enum names, quoted strings or base64 payloads. GetHartDevices runs its own retry loop driven
   * by RetryCount and RetryTimeSpan. The HART passthrough methods at the end build raw frames with
   * HartParser, forward them base64-encoded and decode the base64 reply; Polling produces the
   * HartIdentifier that GetDeviceInfo needs.
   */
  using System;
  using System.Collections.Generic;
  using Selbera.Comm.Data.Common;
  using Selbera.Comm.Devices.APC2.Data;
  using Selbera.Comm.Commander;
  using Selbera.Comm.Commander.CPPI;
  using Selbera.Comm.Data.APC2Data;
  using Selbera.Comm.Devices.APC2;
  using Selbera.Comm.HartProtocal;
  using Selbera.Domain.DataProcessing;
  using Selbera.IO.USB;
  using Selbera.Comm.Data.PPI;
  using Selbera.Comm.Data.CDP;
  using Selbera.COMM.Devices.Wrapper;
  using Newtonsoft.Json;

  namespace Selbera.Comm.Devices
  {
      /// <summary>
      /// APC2仪表基类
      /// </summary>
      public partial class APC2Base : SCPI_ECHO_BaseDevice
      {
          /// <summary>
          /// 获取屏幕分辨率
          /// </summary>
          /// <returns></returns>
          public iResponse<ScreenSize> GetScreenSize()
          {
              string commandName = "DIAGnostic:SYSTem:INFOs:SCREen?";
              // OnExecute pairs the query with AnalyseToScreenSize, which turns the reply strings
              // into the ScreenSize result.
              return OnExecute(AnalyseToScreenSize, commandName);
          }

          /// <summary>
          /// 设备进行重启
          /// </summary>
          /// <returns></returns>
          public iResponse SetRestart()
          {
              string commandName = "DIAGnostic:SYSTem:REBoot";
              // Sent through plain OnExecute with only the command text, not through
              // OnExecuteCheckError as most setters in this class are.
              return OnExecute(commandName);
          }

          /// <summary>
          /// 设置电控功能
          /// </summary>
          /// <param name="state">控制状态</param>
          /// <returns>返回执行结果</returns>
          public iResponse SetEleCtricityPower(OpenCloseState state)
          {
              string commandName;
              // Open maps to argument 1, and every other OpenCloseState value maps to 0.
              if (state == OpenCloseState.Open)
                  commandName = "DIAGnostic:ELECtricity:POWer 1";
              else
                  commandName = "DIAGnostic:ELECtricity:POWer 0";

              // One of the few setters here that passes its own iPolicy instead of the default
              // policy that OnExecuteCheckError uses when none is given.
              return this.OnExecuteCheckError(new iPolicy(2000, 500, 3), commandName);
          }

          /// <summary>
          /// 获取电控模块的型号信息
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<string> GetEleCtricityModel()
          {
              string commandName = "DIAGnostic:ELECtricity:DEVicetype?";
              // The reply text is returned as read, without the trimming that GetElectricalSN
              // applies.
              return InnerGetString(commandName);
          }

          /// <summary>
          /// 获取电控模块SN号
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<string> GetElectricalSN()
          {
              string commandName = "DIAGnostic:ELECtricity:IDN?";
              var response = InnerGetString(commandName);
              // Trimming happens only on a correct response, so a failed response is passed back
              // unchanged.
              if (response.IsCorrect)
              {
                  response.Result = response.Result.Trim();
              }
              return response;
          }

          /// <summary>
          /// 设置电控模块SN
          /// </summary>
          /// <param name="sn">电控模块的SN</param>
          /// <returns>返回执行结果</returns>
          public iResponse SetElectricalSN(string sn)
          {
              // The SN is normalised to exactly 16 characters. It is trimmed first; a longer value
              // is cut to its first 16 characters and a shorter one is right-padded with spaces.
              // For example, " AB123 " becomes "AB123" followed by 11 spaces.
              var snParam = sn.Trim();
              if (snParam.Length > 16)
              {
                  snParam = snParam.Substring(0, 16);
              }
              else
              {
                  snParam = snParam.PadRight(16);
              }
              // The padded value sits inside double quotes, so the padding spaces are part of the
              // quoted string argument.
              var commandName = string.Format("DIAGnostic:ELECtricity:IDN \"{0}\"", snParam);
              return InnerGetString(commandName);
          }

          /// <summary>
          /// 获取电控模块标签信息
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<string> GetElectricalTag()
          {
              string commandName = "DIAGnostic:ELECtricity:TAG?";
              return InnerGetString(commandName);
          }

          /// <summary>
          /// 设置电控模块标签信息
          /// </summary>
          /// <param name="tag">电控模块的标签信息</param>
          /// <returns>返回执行结果</returns>
          public iResponse SetElectricalTag(string tag)
          {
              // The tag is placed verbatim between double quotes, with no trimming or length
              // limit, unlike the SN setter.
              string commandName = string.Format("DIAGnostic:ELECtricity:TAG \"{0}\"", tag);
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 获取电控模块版权信息
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<string> GetElectricalCopyrightData()
          {
              string commandName = "DIAGnostic:ELECtricity:CRINfo?";
              return InnerGetString(commandName);
          }

          /// <summary>
          /// 设置电控模块版权信息
          /// </summary>
          /// <param name="info">电控模块的版本信息</param>
          /// <returns>返回执行结果</returns>
          public iResponse SetElectricalCopyrightData(string info)
          {
              // The info text is inserted verbatim into the quoted argument, like the tag.
              string commandName = string.Format("DIAGnostic:ELECtricity:CRINfo \"{0}\"", info);
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 获取电控模块的设备生产日期
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<DateTime> GetElectricalProductionDate()
          {
              string commandName = "DIAGnostic:ELECtricity:MFRDate?";
              // AnalyseToDate turns the MFRDate reply into a DateTime.
              return OnExecute(AnalyseToDate, commandName);
          }

          /// <summary>
          /// 设置电控模块的设备生产日期
          /// </summary>
          /// <param name="date">设备生产日期</param>
          /// <returns>返回执行结果</returns>
          public iResponse SetElectricalProductionDate(DateTime date)
          {
              // Year, month and day are joined by commas with no zero padding, so a single-digit
              // month or day is sent as a single digit.
              string commandName = string.Format("DIAGnostic:ELECtricity:MFRDate {0},{1},{2}", date.Year, date.Month,
                  date.Day);
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 获取电控模块的电控出厂时间
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<DateTime> GetElectricalFactoryDate()
          {
              string commandName = "DIAGnostic:ELECtricity:LFRDate?";
              // GetDeviceFactoryDate sends this same LFRDate query with the same parser, so the
              // two return the same value.
              return OnExecute(AnalyseToDate, commandName);
          }

          /// <summary>
          /// 设置电控模块的出厂日期
          /// </summary>
          /// <param name="date">设备出厂时间</param>
          /// <returns>返回执行结果</returns>
          public iResponse SetElectricalFactoryDate(DateTime date)
          {
              // Same comma format as the production date, but under the LFRDate header.
              // SetDeviceFactoryDate writes the same header with hyphens between the fields.
              string commandName = string.Format("DIAGnostic:ELECtricity:LFRDate {0},{1},{2}", date.Year, date.Month,
                  date.Day);
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 获取压力控制器的信息
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<PressureControllerInfo> GetPressureControllerInfo()
          {
              // The argument after the query selects the controller: Pressure here, Electric in
              // GetElectricControllerInfo.
              string commandName = "DIAGnostic:CONTroller:INFomation? Pressure";
              return OnExecute(AnalyseToPressureControllerInfo, commandName);
          }

          /// <summary>
          /// 获取电控存储模块的信息
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<ElectricControllerInfo> GetElectricControllerInfo()
          {
              // GetEtlTemperature sends this exact query text and keeps only the temperature from
              // the reply, while this method parses the whole reply into ElectricControllerInfo.
              string commandName = "DIAGnostic:CONTroller:INFomation? Electric";
              return OnExecute(AnalyseToElectricControllerInfo, commandName);
          }

          /// <summary>
          /// 获取电空管理模块的信息
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<InterPressureModuleInfo> GetInterPressureModuleInfo()
          {
              string commandName = "DIAGnostic:MODUle:IPMInfo?";
              // AnalyseToInterPressureModuleInfo builds the module info from the IPMInfo reply.
              return OnExecute(AnalyseToInterPressureModuleInfo, commandName);
          }

          /// <summary>
          /// 获取传感器模块CPU利用率信息
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<double> GetCPUUsage()
          {
              string commandName = "DIAGnostic:CPU?";
              // InnerGetDouble returns the reply as a number.
              return InnerGetDouble(commandName);
          }

          /// <summary>
          /// 控制透传指令
          /// </summary>
          /// <param name="command">透传指令</param>
          /// <returns>返回执行结果</returns>
          public iResponse ControlTransmissionInstruction(iCPPICommand command)
          {
              // The raw bytes in command.Data are base64-encoded so that a binary frame can travel
              // as a quoted text argument.
              var commandName = string.Format("DIAGnostic:CONTroller:COMMand \"{0}\"",
                  Convert.ToBase64String(command.Data));
              // Uses a larger explicit iPolicy than the plain setters, matching
              // ElectricalTransmissionInstruction.
              return this.OnExecuteCheckError(new iPolicy(3000, 600, 5), commandName);
          }

          /// <summary>
          /// 电控透传指令
          /// </summary>
          /// <param name="command">透传指令</param>
          /// <returns>返回执行结果</returns>
          public iResponse ElectricalTransmissionInstruction(iCPPICommand command)
          {
              // Same base64 passthrough as ControlTransmissionInstruction, but under the
              // electricity header, spelled exactly as written here.
              var commandName = string.Format("DIAGnostic:ElECtricity:COMMand \"{0}\"",
                  Convert.ToBase64String(command.Data));
              return this.OnExecuteCheckError(new iPolicy(3000, 600, 5), commandName);
          }

          /// <summary>
          /// 设置泵控制命令
          /// </summary>
          /// <param name="state">控制命令</param>
          /// <returns>返回执行结果</returns>
          public iResponse SetPumpOpenCloseState(OpenCloseState state)
          {
              string commandName;

              // Open sends PUMP 1; every other state sends PUMP 0.
              if (state == OpenCloseState.Open)
              {
                  commandName = "DIAGnostic:CONTroller:PUMP 1";
              }
              else
              {
                  commandName = "DIAGnostic:CONTroller:PUMP 0";
              }
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 获取泵联动状态
          /// </summary>
          /// <returns></returns>
          public iResponse<OpenCloseState> GetPumpOpenCloseState()
          {
              string commandName = "DIAGnostic:CONTroller:PUMP?";
              // AnalyseToPumpState maps the reply onto an OpenCloseState.
              return OnExecute(AnalyseToPumpState, commandName);
          }

          /// <summary>
          /// 获取泵电流信息
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<double> GetPumpCurrent()
          {
              string commandName = "DIAGnostic:CONTroller:PUMP:AMPHERE?";
              // Numeric read through AnalyseToValues with an explicit policy carrying Policy.Eof,
              // the same policy used by the pump temperature and electric-control temperature
              // reads.
              return OnExecute(AnalyseToValues, new iPolicy(5000, 100, 1, Policy.Eof), commandName);
          }

          /// <summary>
          /// 获取油泵温度信息
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<double> GetPumpTemperature()
          {
              string commandName = "DIAGnostic:CONTroller:PUMP:TEMPerature?";
              // Same parser and policy as GetPumpCurrent; only the queried quantity differs.
              return OnExecute(AnalyseToValues, new iPolicy(5000, 100, 1, Policy.Eof), commandName);
          }

          /// <summary>
          /// 获取电控温度信息
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<double> GetEtlTemperature()
          {
              string commandName = "DIAGnostic:CONTroller:INFomation? Electric";
              // Reuses the Electric controller info query. AnalyseETLTemperature extracts only the
              // temperature value from that reply.
              return OnExecute(AnalyseETLTemperature, new iPolicy(5000, 100, 1, Policy.Eof), commandName);
          }

          /// <summary>
          /// 设置换阀的状态
          /// </summary>
          /// <param name="state">控制命令</param>
          /// <returns>返回执行结果</returns>
          public iResponse SetSwitchValveState(int state)
          {
              // The integer is sent as-is with no range check; the GetSwitchValveState summary
              // lists -1, 0 and 1 as the states.
              var commandName = string.Format("DIAGnostic:CONTroller:VALVe {0}", state);
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 设置控制阀门的状态
          /// 真：打开
          /// 假：关闭
          /// </summary>
          /// <param name="state">阀门状态</param>
          /// <returns>返回执行结果</returns>
          public iResponse SetControlValveState(OpenCloseState state)
          {
              // The enum is cast to its numeric value, so the wire argument depends on
              // OpenCloseState's underlying numbers, not on its names.
              var commandName = string.Format("DIAGnostic:CONTroller:CTRLingValve {0}", (int)state);
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 获取控制阀的状态
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<OpenCloseState> GetControlValveState()
          {
              // GetSwitchValveState sends the same PUMP:STATus? query; only the parser applied to
              // the reply differs.
              string commandName = "DIAGnostic:CONTroller:PUMP:STATus?";
              return OnExecute(AnalyseToValveState, commandName);
          }

          /// <summary>
          /// 获取换阀的状态
          /// -1 = 换阀状态
          /// 0 = 大气状态
          /// 1 = 压力状态
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse<int> GetSwitchValveState()
          {
              string commandName = "DIAGnostic:CONTroller:PUMP:STATus?";
              // AnalyseToSwitchValveState reduces the status reply to an int.
              return OnExecute(AnalyseToSwitchValveState, commandName);
          }

          /// <summary>
          /// 获取控制器异常码
          /// </summary>
          /// <returns></returns>
          public iResponse<string> GetControllerException()
          {
              string commandName = "DIAGnostic:CONTroller:EXCeption?";
              // The exception code comes back as raw text for the caller to interpret.
              return InnerGetString(commandName);
          }

          /// <summary>
          /// 设置关闭工程检测
          /// </summary>
          /// <returns>返回执行结果</returns>
          public iResponse SetCheckerClose()
          {
              // The first CHECker argument selects the mode used by this group of methods: 0
              // closes, 1 opens and checks, 2 selects and opens, and 3 reads the result.
              string commandName = "DIAGnostic:SCREen:CHECker 0";
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 打开功能并检测
          /// </summary>
          /// <param name="function">功能</param>
          /// <returns></returns>
          public iResponse SetCheckerOpen(ProgramFunction function)
          {
              // The function enum is converted to its integer value and appended after mode 1.
              string commandName = string.Format("DIAGnostic:SCREen:CHECker 1,{0}", Convert.ToInt32(function));
              // Modes 1, 2 and 3 share this explicit iPolicy.
              return this.OnExecuteCheckError(new iPolicy(3000, 3000, 3), commandName);
          }

          /// <summary>
          /// 选择功能并打开
          /// </summary>
          /// <param name="function">功能</param>
          /// <returns></returns>
          public iResponse SetCheckerSelect(ProgramFunction function)
          {
              string commandName = string.Format("DIAGnostic:SCREen:CHECker 2,{0}", Convert.ToInt32(function));
              return this.OnExecuteCheckError(new iPolicy(3000, 3000, 3), commandName);
          }

          /// <summary>
          /// 获取功能检测结果
          /// </summary>
          /// <param name="function">功能</param>
          /// <returns></returns>
          public iResponse<ProgramFunctionCheckResult> GetCheckerState(ProgramFunction function)
          {
              string commandName = string.Format("DIAGnostic:SCREen:CHECker 3");
              // Mode 3 sends no function number. The function argument is captured in the lambda
              // and used only by AnalyseResult when it interprets the reply.
              return OnExecute(new Func<string[], ProgramFunctionCheckResult>(results => this.AnalyseResult(results, function)), new iPolicy(3000, 3000, 3), commandName);
          }

          /// <summary>
          /// 打开风扇
          /// </summary>
          /// <returns></returns>
          public iResponse SetFANOn()
          {
              string commandName = "DIAGnostic:FAN:STATe 1";
              // FAN:STATe 1 turns the fan on; SetFANClose sends 0.
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 关闭风扇
          /// </summary>
          /// <returns></returns>
          public iResponse SetFANClose()
          {
              string commandName = "DIAGnostic:FAN:STATe 0";
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 切换启动画面
          /// </summary>
          /// <returns></returns>
          public iResponse SetChangeStartLogo()
          {
              var png = @"bootLogo.bmp";
              // In the verbatim string, "" yields one literal quote, so the command becomes
              // DIAGnostic:BLOGo "bootLogo.bmp" with the file name quoted.
              var commandName = @"DIAGnostic:BLOGo """+png+ @"""";
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// spk唤醒检测
          /// </summary>
          /// <returns></returns>
          public iResponse SetSpeakerDio()
          {
              string commandName = "DIAGnostic:AUDio";
              // This command takes no argument and returns only the checked execution result.
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 获取电控异常码
          /// </summary>
          /// <returns></returns>
          public iResponse<string> GetElectricalException()
          {
              string commandName = "DIAGnostic:ELECtrical:EXCeption?";
              // The exception code is returned as raw text, like GetControllerException.
              return InnerGetString(commandName);
          }

          /// <summary>
          /// 获取主板检测结果
          /// </summary>
          /// <returns></returns>
          public iResponse<CheckState> GetMainBoardCheckState()
          {
              // InnerGetCheckState turns the power-test reply into a CheckState.
              return InnerGetCheckState("DIAGnostic:TEST:MBoard:POWer?");
          }

          /// <summary>
          /// 获取各功能用电检测结果
          /// </summary>
          /// <returns></returns>
          public iResponse<List<double>> GetEnergyCheckStata()
          {
              string commandName = "DIAGnostic:TEST:CONSumption?";
              // AnalyseToENCTestResult turns the consumption reply into a list of doubles.
              return OnExecute(AnalyseToENCTestResult, commandName);
          }

          /// <summary>
          /// 获取电源类型检测
          /// </summary>
          /// <returns></returns>
          public iResponse<PowerType> GetPowerSupplyCheck()
          {
              string commandName = "TEST:MBoard:ADAPter?";
              // AnalyseToPowerType maps the adapter reply onto a PowerType.
              return OnExecute(AnalyseToPowerType, commandName);
          }

          /// <summary>
          /// 设置设备出厂日期
          /// </summary>
          /// <param name="date"></param>
          /// <returns></returns>
          public iResponse SetDeviceFactoryDate(DateTime date)
          {
              // Writes the LFRDate header with hyphen-separated fields, unpadded, whereas
              // SetElectricalFactoryDate separates them with commas.
              var commandName = string.Format("DIAGnostic:ELECtricity:LFRDate {0}-{1}-{2}", date.Year, date.Month, date.Day);
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 定制化测试指令
          /// 设置日期格式Date Format:
          /// 1-MM DD YYYY
          /// 2-DD MM YYYY
          /// 3-YYYY MM DD
          /// </summary>
          public iResponse SetFactoryDateFormat(int type)
          {
              // The format code is sent unchecked; the summary lists 1 to 3 as meaningful values.
              var commandName = string.Format("SYSTem:DATE:FORMat {0}", type);
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 定制化测试指令
          /// 设置分隔符Date Separator：
          /// 1表示"-", 2表示"/"
          /// </summary>
          public iResponse SetDateSeparator(int type)
          {
              // The separator code is sent unchecked; the summary lists 1 and 2.
              var commandName = string.Format("SYSTem:DATE:SEParator {0}", type);
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 获取电控模块出厂日期
          /// </summary>
          /// <returns></returns>
          public iResponse<DateTime> GetDeviceFactoryDate()
          {
              string commandName = "DIAGnostic:ELECtricity:LFRDate?";
              // Same query and parser as GetElectricalFactoryDate.
              return OnExecute(AnalyseToDate, commandName);
          }

          /// <summary>
          /// 查询当前Logo(logo有两种)
          /// </summary>
          /// <returns></returns>
          public iResponse<List<StartupLogosModel>> QueryCurrentLogo()
          {
              string commandName = "DIAGnostic:LOGO?";
              // AnalyseToLogo turns the reply into a list of StartupLogosModel values.
              return OnExecute(AnalyseToLogo, commandName);
          }

          /// <summary>
          /// 设置开机Logo
          /// </summary>
          /// <returns></returns>
          public iResponse SetOpenLogo(StartupLogosModel logo)
          {
              string path = string.Empty;
              // Only ConST and Telveria are mapped to bitmap file names here.
              if (logo == StartupLogosModel.ConST) path = "ConST.bmp";
              else if (logo == StartupLogosModel.Telveria) path = "Telveria.bmp";

              // The file name goes inside double quotes as the LOGO argument.
              string commandName = string.Format("DIAGnostic:LOGO \"{0}\"", path);

              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 删除Logo画面
          /// </summary>
          /// <returns></returns>
          public iResponse DelLogo(StartupLogosModel logosModel)
          {
              string path = string.Empty;
              // Uses the same logo-to-file mapping as SetOpenLogo, so both methods must be kept in
              // step when a logo is added.
              if (logosModel == StartupLogosModel.ConST) path = "ConST.bmp";
              else if (logosModel == StartupLogosModel.Telveria) path = "Telveria.bmp";

              // The delete command takes the same quoted file name argument as the set command.
              string commandName = string.Format("DIAGnostic:LOGO:DELete \"{0}\"", path);
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 获取控制器面板参数
          /// </summary>
          /// <returns></returns>
          public iResponse<double> GetControlPanelModelParameter()
          {
              string commandName = "DIAGnostic:CONTrol:FEATure?";
              // AnalyseStringByDouble parses the reply under an explicit Policy.Eof policy.
              return OnExecute(AnalyseStringByDouble, new iPolicy(3000, 100, 1, Policy.Eof), commandName);
          }

          /// <summary>
          /// 设置控制器面板参数
          /// </summary>
          /// <param name="parameter"></param>
          /// <returns></returns>
          public iResponse SetControlPanelModelParameter(double parameter)
          {
              // The number text comes from DataConverter.DoubleToICString rather than the default
              // double formatting.
              string commandName = string.Format("DIAGnostic:CONTrol:FEATure {0}", DataConverter.DoubleToICString(parameter));
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 设置控制器面板的显示的节点参数配置
          /// </summary>
          public iResponse SetControlFeatureConfig(string node, string value)
          {
              // Node and value are each quoted and separated by a comma. For example, node A with
              // value 1 gives DIAGnostic:CONTroller:FEATure "A","1".
              var commandName = string.Format(@"DIAGnostic:CONTroller:FEATure ""{0}"",""{1}""",node,value);
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 获取控制器面板的显示的节点参数配置
          /// </summary>
          public iResponse<OpenCloseState> GetControlFeatureConfig(string node)
          {
              var commandName = string.Format("DIAGnostic:CONTroller:FEATure?");
              // The query carries no node. The node is captured in the lambda so that
              // AnalyseControlFeatureConfig reads that node's state out of the full reply.
              return OnExecute(results=>this.AnalyseControlFeatureConfig(results,node),commandName);
          }

          /// <summary>
          /// 获取HART供电模式
          /// </summary>
          public iResponse<ResistancePowerSupplyMode> GetHartSupplyMode()
          {
              string commandName = "HART:SUPPLYMODE?";
              // AnalyseToResistancePowerSupplyMode maps the reply onto the enum.
              return OnExecute(AnalyseToResistancePowerSupplyMode, commandName);
          }

          /// <summary>
          /// 设置HART供电模式
          /// </summary>
          public iResponse SetHartSupplyMode(ResistancePowerSupplyMode resistancePowerSupplyMode)
          {
              // The enum member name is sent as text, so renaming a ResistancePowerSupplyMode
              // member changes the command the device receives.
              string commandName = string.Format("HART:SUPPLYMODE {0}", resistancePowerSupplyMode.ToString());
              return this.OnExecuteCheckError(commandName);
          }

          /// <summary>
          /// 开启或关闭搜索Hart设备
          /// </summary>
          public iResponse SearchHart(SearchState state)
          {
              // Bypasses the OnExecute helpers: base.ExetuteNonQuery runs the command and its
              // single result is wrapped in a one-item list for the response.
              var results = new List<iResult>();
              // The SearchState member name becomes the argument, so enum names are part of the
              // wire format.
              var re = base.ExetuteNonQuery("HART:SEARCH " + state.ToString());
              results.Add(re);
              return new iResponse(results);
          }

          /// <summary>
          /// 获取Hart的额外信息
          /// </summary>
          /// <remarks>
          /// 3000：设备未找到
          /// 1：设备在侦听状态
          /// 2：设备已连接
          /// 4000：参数错误
          /// </remarks>
          public iResponse<string> GetHartMassage()
          {
              var commandName = "HART:DEVICES?";
              // Returns the raw DEVICES? reply; the codes listed in the remarks are left for the
              // caller to interpret.
              return this.InnerGetString(commandName);
          }


          /// <summary>
          /// 查询网络上Hart设备
          /// </summary>
          public iResponse<List<int>> GetHartDevices()
          {
              List<iResult> results = new List<iResult>();
              iErrorCode errorCode = new iErrorCode();
              string[] datas = new string[0];
              // GetHartMassage sends this same query, but this method parses the reply into device
              // addresses.
              string commandName = "HART:DEVICES?";
              // Counts attempts. The loop ends once queryTime exceeds RetryCount, so at most
              // RetryCount + 1 queries are sent.
              int queryTime = 0;// 第几次查询，如果失败，会自动再查询
              while (true)
              {
                  // Every attempt's result is kept in results, so the returned response carries
                  // all exchanges, including failed ones.
                  iResult result = this.Execute(commandName);
                  results.Add(result);
                  // NUL, CR and LF are removed before splitting on ';'. A reply such as
                  // "2;5,a;7,b" becomes ["2", "5,a", "7,b"]: a count followed by comma-separated
                  // device entries.
                  datas = result.GetResultString().Replace("\0", "").Replace("\r", "").Replace("\n", "").Split(';');
                  if (datas.Length < 1)
                      errorCode = iErrorCode.Fault2001;
                  double deviceCount = double.NaN;
                  // The first field must parse as the device count; otherwise errorCode becomes
                  // Fault3001 and another attempt follows.
                  if (iAnalyzer.ICStringToDouble(datas[0], out deviceCount))
                  {
                      // 查询到设备数为0
                      if (deviceCount.Equals(0))
                          return new iResponse<List<int>>(results, new List<int>());

                      // 设备个数和实际不符
                      if (datas.Length - 1 < deviceCount)
                      {
                          errorCode = iErrorCode.Fault2001;
                      }
                      else
                      {
                          List<int> devices = new List<int>();
                          bool allParsed = true;
                          for (int i = 1; i < datas.Length; i++)
                          {
                              // Each entry needs at least two comma-separated fields, and only the
                              // first is kept as the address. An empty segment, such as one left
                              // by a trailing semicolon, fails this check.
                              string[] deviceALL = datas[i].Split(',');
                              if (deviceALL.Length < 2)
                              {
                                  allParsed = false;
                                  errorCode = iErrorCode.Fault2001;
                              }
                              else
                              {
                                  int add = -1;
                                  // A non-integer address sets Fault3001 and marks the attempt as
                                  // not fully parsed.
                                  if (!int.TryParse(deviceALL[0], out add))
                                  {
                                      allParsed = false;
                                      errorCode = iErrorCode.Fault3001;
                                  }
                                  else
                                      devices.Add(add);
                              }
                          }
                          // The list is returned only if every entry parsed; a partially filled
                          // list is discarded and the query is retried. For "2;5,a;7,b" the result
                          // is [5, 7].
                          if (allParsed)
                              return new iResponse<List<int>>(results, devices);
                      }
                  }
                  else
                      errorCode = iErrorCode.Fault3001;
                  queryTime++;
                  // 如果超过重试次数，返回上一个结果
                  if (queryTime > this.RetryCount)
                  {
                      // Once the attempts are used up, the loop exits and returns the error code
                      // set by the last attempt.
                      break;
                  }
                  // The wait happens only between attempts, never after the final one.
                  System.Threading.Thread.Sleep(this.RetryTimeSpan);
              }
              // Returns every collected result together with the error code from the last failed
              // attempt.
              return new iResponse<List<int>>(results, errorCode);
          }

          /// <summary>
          /// 连接设备
          /// </summary>
          public iResponse ConnectHartDevice(int address)
          {
              var results = new List<iResult>();
              // Sent through ExetuteNonQuery like SearchHart, with the address as decimal text.
              var re = base.ExetuteNonQuery("HART:CONnect " + address.ToString());
              results.Add(re);
              return new iResponse(results);
          }

          /// <summary>
          /// 获取设备是否连接
          /// </summary>
          public iResponse<bool> IsHartDeviceConnected()
          {
              // AnalyseToDeviceIsConnected turns the reply into a bool, under the same Policy.Eof
              // policy used by the other ONLDEVice queries.
              return OnExecute(AnalyseToDeviceIsConnected, new iPolicy(4000, 50, 1, Policy.Eof), "HART:ONLDEVice:CONNected?");
          }

          /// <summary>
          /// 获取Hart设备基本信息
          /// </summary>
          public iResponse<string> GetHartDeviceInfo()
          {
              string commandName = "HART:ONLDEVice:INFO?";
              // No parser is given, so the reply text itself is the result.
              return OnExecute(new iPolicy(4000, 50, 1, Policy.Eof), commandName);
          }
          /// <summary>
          /// 获取Hart设备传感器信息
          /// </summary>
          public iResponse<string> GetHartDeviceSensorInfo()
          {
              string commandName = "HART:ONLDEVice:SENSor?";
              // Returns the raw sensor reply text, like GetHartDeviceInfo.
              return OnExecute(new iPolicy(4000, 50, 1, Policy.Eof), commandName);
          }
          /// <summary>
          /// 获取Hart设备输出信息
          /// </summary>
          public iResponse<string> GetHartDeviceOutputInfo()
          {
              string commandName = "HART:ONLDEVice:OUTput?";
              // Returns the raw output reply text, like GetHartDeviceInfo.
              return OnExecute(new iPolicy(4000, 50, 1, Policy.Eof), commandName);
          }

          /// <summary>
          /// 获取Hart设备的全部信息
          /// </summary>
          public iResponse<string> GetHartDeviceAllInfo()
          {
              string infoCommand = "HART:ONLDEVice:INFO?";
              string sensorCommand = "HART:ONLDEVice:SENSor?";
              string outputCommand = "HART:ONLDEVice:OUTput?";
              // All three ONLDEVice queries go through a single OnExecute call under one policy,
              // covering the same information as the three separate getters.
              return OnExecute(new iPolicy(4000, 50, 1, Policy.Eof), infoCommand, sensorCommand, outputCommand);
          }

          /// <summary>
          /// 获取HART设备的流程变量
          /// </summary>
          public iResponse<HartProcessItem> GetHartDeviceProcess()
          {
              string commandName = "HART:ONLDEVice:PROCess?";
              // AnalyseToHartProcessItem maps the reply onto a HartProcessItem.
              return OnExecute(AnalyseToHartProcessItem, new iPolicy(4000, 50, 1, Policy.Eof), commandName);
          }

          /// <summary>
          /// 设置HART设备的流程变量
          /// </summary>
          public iResponse SetHartDeviceProcess(HartProcessItem item)
          {
              // UnKnown is rejected locally with Fault4000 and an empty result list; nothing is
              // sent to the device.
              if (item == HartProcessItem.UnKnown)
                  return new iResponse<HartProcessItem>(new List<iResult>(), iErrorCode.Fault4000);
              string value = "";
              // Percent is sent as the symbol %, and every other item is sent by its enum name.
              if (item == HartProcessItem.Percent)
                  value = "%";
              else
                  value = item.ToString();
              string commandName = "HART:ONLDEVice:PROCess " + value;
              // Uses the same Eof policy as the ONLDEVice queries rather than the default setter
              // policy.
              return this.OnExecuteCheckError(new iPolicy(4000, 50, 1, Policy.Eof), commandName);
          }

          /// <summary>
          /// 获取HART设备的流程变量值和单位
          /// </summary>
          public iResponse<ValueAndUnit> GetHartDeviceProcessInfo(HartProcessItem item)
          {
              // Applies the same UnKnown rejection and the same name mapping as
              // SetHartDeviceProcess before querying.
              if (item == HartProcessItem.UnKnown)
                  return new iResponse<ValueAndUnit>(new List<iResult>(), iErrorCode.Fault4000);
              string value = "";
              if (item == HartProcessItem.Percent)
                  value = "%";
              else
                  value = item.ToString();
              string commandName = "HART:ONLDEVice:PROCess:VALue? " + value;
              // AnalyseToValueAndUnit splits the reply into a value and a unit.
              return OnExecute(AnalyseToValueAndUnit, new iPolicy(4000, 50, 1, Policy.Eof), commandName);
          }

          /// <summary>
          /// 获取HART设备的流程变量值和单位
          /// </summary>
          public iResponse<ValueAndUnit> GetHartDeviceProcessInfo()
          {
              string commandName = "HART:ONLDEVice:PROCess:VALue?";
              // Without an item argument, the query is sent bare and the reply goes to the same
              // parser.
              return OnExecute(AnalyseToValueAndUnit, new iPolicy(4000, 50, 1, Policy.Eof), commandName);
          }

          #region hart透传

          /// <summary>
          /// 启动远程模式
          /// </summary>
          /// <returns>返回执行结果</returns>
          public bool StartRemoteMode(PowerSupplyMode supplyMode)
          {
              // Sends DIAGnostic:HART:MODE followed by the numeric value of supplyMode.
              var re = this.OnExecute(string.Format("{0} {1}", "DIAGnostic:HART:MODE", (int)supplyMode));
              // Returns true only when the call succeeded and the reply is exactly "1"; any other
              // reply, or a failure, gives false.
              if (re.IsCorrect && re.Result == "1")
                  return true;
              return false;
          }

          /// <summary>
          /// 获取识别对象
          /// </summary>
          /// <returns>返回执行结果</returns>
          public HartIdentifier Polling()
          {
              HartIdentifier result = null;
              // HartParser builds a polling request frame for address 0x00.
              var bytes = HartParser.CreateRequestBytesForPolling(0x00);
              var base64String = Convert.ToBase64String(bytes);
              // The frame is forwarded as base64 inside double quotes.
              var str = this.OnExecute("DIAGnostic:HART:FORWard \"" + base64String + "\"");
              if (str != null && str.IsCorrect && str.Result != null)
              {
                  // The reply is expected in the form 1,"<base64>". Splitting on the quote
                  // character gives "1," followed by the base64 payload.
                  var buff = str.Result.Split('"');
                  // Any prefix other than "1," ends the call with a null identifier, just as a
                  // missing or failed reply does.
                  if (buff[0] != "1,")
                      return result;
                  var temp = Convert.FromBase64String(buff[1]);
                  // The decoded bytes are parsed from offset 0 into the HartIdentifier that
                  // GetDeviceInfo takes.
                  result = HartParser.ParseResponseFrameForPolling(temp, 0);
              }
              return result;
          }

          /// <summary>
          /// 获取设备信息
          /// </summary>
          /// <param name="identifier">设备识别参数</param>
          /// <returns>返回执行结果</returns>
          public OutputInfo GetDeviceInfo(HartIdentifier identifier)
          {
              OutputInfo result = null;
              // The parser is built from the identifier returned by Polling, so Polling has to
              // succeed before this method can address the device.
              var parser = new HartParser(identifier);
              var bytes = parser.CreateRequestBytesForReadingOutputInfo();
              var base64String = Convert.ToBase64String(bytes);
              // The output-info request travels the same FORWard path as the polling frame.
              var res = this.OnExecute("DIAGnostic:HART:FORWard \"" + base64String + "\"");
              if (res.IsCorrect)
              {
                  var buff = res.Result.Split('"');
                  // Only a reply prefixed with "1," is decoded; otherwise result stays null.
                  if (buff[0] == "1,")
                  {
                      var temp = Convert.FromBase64String(buff[1]);
                      // The parser fills result through its out parameter, starting at offset 0 of
                      // the decoded frame.
                      parser.ParseResponseFrameForReadingOutputInfo(temp, 0, out result);
                  }
              }
              return result;
          }

          #endregion
      }
  }
