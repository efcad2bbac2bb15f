/*
 * Builds text commands for the device's network, registry, program, trace, display, sensor,
 * application-data, mass-memory, diagnostic and raw-command features, and sends each one through
 * helpers inherited from the base device. Each method formats one command string and hands it to
 * one of three paths. InnerGetString, InnerGetInt32, InnerGetOpenCloseState or InnerGetiVersion
 * return a reply. OnExecute with an AnalyseReturnValueHandler parses the reply into a typed
 * result. OnExecuteCheckError is used when only the error outcome is reported. No fields are
 * declared or touched here, so every call stands alone and no call order is enforced by this code.
 * A few calls pass their own iPolicy instead of the default one.
 */
using System;
using System.Collections.Generic;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain.Thermology;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Commander.CPPI;

namespace Selbera.Comm.Devices
{
   public partial class ATCBase : SCPI_ECHO_BaseDevice,
      IResettable,
      IVersionStringReadable,
      ISerialNumberModifiable,
      IDevTypeModifiable,
      IKeyboardLockable,
      ISystemDateTimeModifiable
   {


      #region Wifi接口
      /// <summary>
      /// 设置本机设定WiFi地址是否自动获取。
      /// </summary>
      /// <param name="switchState"></param>
      /// <returns></returns>
      public iResponse<string> SetWifiDhcp(OpenCloseState switchState)
      {
         // Only OpenCloseState.Open maps to "1"; every other value, including a value cast from
         // outside the enum, sends "0". Open therefore produces the command ending in "STATe 1".
         string strData = "0";
         if (switchState == OpenCloseState.Open) strData = "1";
         string commandtext = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:DHCP:STATe {0}", strData);
         // This setter returns the reply text through InnerGetString. SetDHCPState instead uses
         // OnExecuteCheckError, so here the caller receives whatever text the device answers.
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 查询本机设定WiFi地址是否自动获取。
      /// </summary>
      /// <returns></returns>
      public iResponse<OpenCloseState> GetWifiDhcp()
      {
         string commandtext = "SYSTem:COMMunicate:SOCKet:WLAN:DHCP:STATe?";
         // InnerGetOpenCloseState turns the reply into the same enum that SetWifiDhcp takes, so a
         // value read here can be passed straight back to the setter.
         return this.InnerGetOpenCloseState(commandtext);
      }
      /// <summary>
      /// 以终端的身份查询所要连接的WiFi名称。
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetWifiSSID()
      {
         // The name comes back as raw reply text; unlike GetControlSN, no trimming is done here.
         string commandtext = "SYSTem:COMMunicate:SOCKet:WLAN:SSID?";
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 连接到指定热点
      /// </summary>
      /// <param name="ssid"></param>
      /// <param name="encryptionMode"></param>
      /// <param name="password"></param>
      /// <returns></returns>
      public iResponse ConnectWifiToHotspot(string ssid, string encryptionMode, string password)
      {
         // The ssid and the password are wrapped in double quotes, so spaces and commas stay
         // inside one argument, while encryptionMode is sent bare. All three are inserted verbatim
         // with no escaping, so none may contain a double quote. For example, ssid Lab, mode 3 and
         // password abc give CONNect "Lab",3,"abc".
         string commandtext = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:CONNect \"{0}\",{1},\"{2}\"", ssid, encryptionMode, password);
         // The untyped iResponse carries only whether the command failed, not any reply value.
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 连接到热点状态
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetConnectWifiState()
      {
         // The connection state is handed back as unparsed text; this method does not map it to an
         // enum.
         string commandtext = "SYSTem:COMMunicate:SOCKet:WLAN:CONNect?";
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 与当前热点断开连接
      /// </summary>
      /// <returns></returns>
      public iResponse DisconnectWifiConnection()
      {
         string commandtext = "SYSTem:COMMunicate:SOCKet:WLAN:DISConnect";
         // There is no argument: whichever hotspot is current gets disconnected.
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 信号强度
      /// </summary>
      /// <returns></returns>
      public iResponse<int> GetWifiDBM()
      {
         string commandtext = "SYSTem:COMMunicate:SOCKet:WLAN:DBM?";
         // The dBm reply is converted to int by AnalyzeInt32 through OnExecute, the same handler
         // path several decimal-count queries below use instead of InnerGetInt32.
         AnalyseReturnValueHandler<int> analyzeHandler = this.AnalyzeInt32;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      #endregion

      #region 以太网接口
      /// <summary>
      /// 查询以太网是否自动获取地址
      /// </summary>
      /// <returns></returns>
      public iResponse<OpenCloseState> GetDHCPState()
      {
         // This is the Ethernet counterpart of GetWifiDhcp, but its keyword ends in DHCP? rather
         // than DHCP:STATe?, so the two queries are not interchangeable.
         string commandtext = "SYSTem:COMMunicate:SOCKet:ETHernet:DHCP?";
         return this.InnerGetOpenCloseState(commandtext);
      }
      public iResponse SetDHCPState(OpenCloseState switchState)
      {
         // The mapping is the same as in SetWifiDhcp: only Open sends "1", everything else "0".
         // The outcome is checked with OnExecuteCheckError instead of being returned as text.
         string strData = "0";
         if (switchState == OpenCloseState.Open) strData = "1";
         string commandtext = string.Format("SYSTem:COMMunicate:SOCKet:ETHernet:DHCP {0}", strData);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询从本机读取当前以太网IP地址。
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetEthemetIPAddress()
      {
         // The address comes back as plain text, not a parsed IP type.
         string commandtext = "SYSTem:COMMunicate:SOCKet:ETHernet:ADDRess?";
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 设置当前以太网中静态IP地址
      /// </summary>
      /// <param name="ipaddress"></param>
      /// <returns></returns>
      public iResponse SetStaticETHemetIPAddress(string ipaddress)
      {
         // The address text is placed after a space unchanged. No format check is made here, so
         // any malformed value is passed on to the device.
         string commandtext = string.Format("SYSTem:COMMunicate:SOCKet:ETHernet:ADDRess {0}", ipaddress);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 读取本机当前以太网子网掩码
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetETHemetMASK()
      {
         // The mask is returned as unparsed text, matching the text form SetStaticEFHemetMASK
         // accepts.
         string commandtext = "SYSTem:COMMunicate:SOCKet:ETHernet:MASK?";
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 设置当前以太网的子网掩码
      /// </summary>
      /// <param name="mask"></param>
      /// <returns></returns>
      public iResponse SetStaticEFHemetMASK(string mask)
      {
         // The mask is sent bare and unvalidated, in the same way as the static address.
         string commandtext = string.Format("SYSTem:COMMunicate:SOCKet:ETHernet:MASK {0}", mask);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 读取本机当前静态默认网关地址。
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetEFHemetGateway()
      {
         // The gateway is returned as reply text.
         string commandtext = "SYSTem:COMMunicate:SOCKet:ETHernet:GATeway?";
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 设置当前静态默认网关地址。
      /// </summary>
      /// <param name="gateway"></param>
      /// <returns></returns>
      public iResponse<string> SetStaticEFHemetGateway(string gateway)
      {
         // The gateway is sent bare and unchecked.
         string commandtext = string.Format("SYSTem:COMMunicate:SOCKet:ETHernet:GATeway {0}", gateway);
         // Like SetWifiDhcp, this setter returns the device's reply text through InnerGetString
         // rather than only an error check.
         return this.InnerGetString(commandtext);
      }
      #endregion
    

      #region 软件注册表操作
      /// <summary>
      /// 初始化注册表加工序API接口
      /// </summary>
      /// <returns></returns>
      public iResponse InitiateRegistry()
      {
         // There are no arguments; only the error outcome of the registry initiation is reported.
         string commandtext = "SYSTem:REGistry:INITiate";
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 在注册表键中添加一个字符或十进制数值。
      /// </summary>
      /// <param name="path"></param>
      /// <param name="keyName"></param>
      /// <param name="keyValue"></param>
      /// <returns></returns>
      public iResponse SetKeyValuesRegistry(string path, string keyName, string keyValue, string type)
      {
         // A space separates the keyword from the first quote. The type goes last and is
         // unquoted.
         string commandtext = string.Format("SYSTem:REGistry:DATA \"{0}\",\"{1}\",\"{2}\",{3}", path, keyName, keyValue, type);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询注册表键中的字符或十进制数值
      /// </summary>
      /// <param name="path"></param>
      /// <param name="keyName"></param>
      /// <returns></returns>
      public iResponse<string> GetKeyValuesRegistry(string path, string keyName)
      {
         // The query form takes only the path and key name, both quoted. The value comes back as
         // text whatever type was given when it was written with SetKeyValuesRegistry.
         string commandtext = string.Format("SYSTem:REGistry:DATA? \"{0}\",\"{1}\"", path, keyName);
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 删除注册表中的键及键值
      /// </summary>
      /// <param name="path"></param>
      /// <param name="keyName"></param>
      /// <returns></returns>
      public iResponse DelKeyValuesRegistry(string path, string keyName)
      {
         // Like the DATA command, the quoted path follows the keyword after a space.
         string commandtext = string.Format("SYSTem:REGistry:DELete \"{0}\",\"{1}\"", path, keyName);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 刷新注册表
      /// </summary>
      /// <returns></returns>
      public iResponse<string> SaveRegistry()
      {
         // All registry roots are saved.
         string commandtext = "SYSTem:REGistry:SAVE ALL";
         // Through InnerGetString, the reply text of the save is handed back to the caller instead
         // of only being checked for errors.
         return this.InnerGetString(commandtext);
      }
      #endregion
      #region 程序运行
      /// <summary>
      /// 启动应用程序。可以立即开始获取温度及开始加工序功能 。
      /// </summary>
      /// <param name="progname"></param>
      /// <returns></returns>
      public iResponse RunProgram(string progname, string parameters)
      {
         // Both arguments are always quoted, even when parameters is empty. ("app", "") gives
         // PROGram:RUN "app","", and a null parameters is also rendered as empty by string.Format.
         string commandtext = string.Format("PROGram:RUN \"{0}\",\"{1}\"", progname, parameters);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 退出应用程序。
      /// </summary>
      /// <param name="progname"></param>
      /// <returns></returns>
      public iResponse StopProgram(params string[] progname)
      {
         string commandtext;
         // Only the first name is used and any further names are ignored. With no names, the bare
         // PROGram:EXIT is sent. Passing a null array explicitly throws NullReferenceException at
         // Length before anything is sent.
         if (progname.Length > 0) commandtext = string.Format("PROGram:EXIT \"{0}\"", progname[0]);
         else commandtext = string.Format("PROGram:EXIT");
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 检查应用程序是否正在执行。
      /// </summary>
      /// <returns></returns>
      public iResponse<string> CheckProgramState(params string[] progname)
      {
         string commandtext = string.Empty;
         // The selection is the same as in StopProgram: with no names, the bare query is sent. The
         // initial empty value is always overwritten on one of the two branches.
         if (progname.Length > 0) commandtext = string.Format("PROGram:STATe? \"{0}\"", progname[0]);
         else commandtext = string.Format("PROGram:STATe?");
         return this.InnerGetString(commandtext);
      }
      #endregion

      #region 纪录---TRACe

      /// <summary>
      /// 查看Log
      /// </summary>
      /// <returns></returns>
      public iResponse<string[]> GetAllLog()
      {
         string commandtext = "TRACe:CATalog?";
         // The catalog reply is split into a string array by AnalyzeString, handed in as the parse
         // step of OnExecute.
         AnalyseReturnValueHandler<string[]> analyzeHandler = this.AnalyzeString;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 读取哪些Log的信息
      /// </summary>
      /// <param name="number"></param>
      /// <returns></returns>
      public iResponse<string> GetLogData(int number)
      {
         // The number is embedded directly after TRACe with no space, so 2 yields TRACe2:DATA?.
         // There is no range check, so 0 or a negative value such as -1 (TRACe-1:DATA?) is sent as
         // is.
         string commandtext = string.Format("TRACe{0}:DATA?", number);
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 开始纪录数据
      /// </summary>
      /// <returns></returns>
      public iResponse StartLogging()
      {
         // Starting and stopping logging are separate commands with no arguments; GetLogState
         // reads the resulting state as text.
         string commandtext = "TRACe:STARt";
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 停止纪录数据
      /// </summary>
      /// <returns></returns>
      public iResponse StopLogging()
      {
         string commandtext = "TRACe:STOP";
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询纪录数据的状态
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetLogState()
      {
         // The logging state is returned as raw text, not mapped to OpenCloseState.
         string commandtext = "TRACe:STATe?";
         return this.InnerGetString(commandtext);
      }
      #endregion


      #region 显示
      /// <summary>
      /// 设置显示亮度
      /// </summary>
      /// <param name="level"></param>
      /// <returns></returns>
      public iResponse SetBrightness(string level)
      {
         // The level is sent as the argument after a space.
         string commandtext = string.Format("DISPlay:BRIGhtness {0}", level);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询显示亮度
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetBrightness()
      {
         // The brightness comes back as text, matching the string level that SetBrightness sends.
         string commandtext = "DISPlay:BRIGhtness?";
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 显示对话框
      /// </summary>
      /// <returns></returns>
      public iResponse DisplayDialogBox(string Message)
      {
         // The message is wrapped in double quotes without escaping, so text containing a double
         // quote would end the argument early. Callers must keep it free of quotes.
         string commandtext = string.Format("DISPlay:MESSagebox \"{0}\"",Message);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询温控面板上温度显示精度，如果为2返回0.01，3返回0.001
      /// </summary>
      /// <returns></returns>
      public iResponse<int> GetTemperatureDecimalNumber()
      {
         string commandtext = "DISPlay:DECimals:CONTrol?";
         // This decimal-count query uses InnerGetInt32, while the other decimal getters below pass
         // AnalyzeInt32 to OnExecute; both paths produce an int.
         return this.InnerGetInt32(commandtext);
      }
      /// <summary>
      /// 设置小数显示位数
      /// </summary>
      /// <param name="decimals">decimals = 2 返回 0.01 <para>decimals = 3 返回 0.001</para></param>
      /// <returns></returns>
      public iResponse SetTemperatureDecimalNumber(int decimals)
      {
         // The count is formatted as a plain integer, so 3 gives DISPlay:DECimals:CONTrol 3. No
         // range check is made here.
         string commandtext = string.Format("DISPlay:DECimals:CONTrol {0}",decimals);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询外部温度显示精度
      /// </summary>
      /// <returns></returns>
      public iResponse<int> GetExternalTemperatureDecimalNumber()
      {
         string commandtext = "DISPlay:DECimals:REF?";
         // The external-reference decimal count is read with the AnalyzeInt32 handler.
         AnalyseReturnValueHandler<int> analyzeHandler = this.AnalyzeInt32;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 设置外部温度显示精度（传感器显示精度）
      /// </summary>
      /// <param name="decimals">decimals = 2 返回 0.01 <para>decimals = 3 返回 0.001</para></param>
      /// <returns></returns>
      public iResponse SetExternalTemperatureDecimalNumber(int decimals)
      {
         // The value is sent unchecked, so 3 produces DISPlay:DECimals:REF 3.
         string commandtext = string.Format("DISPlay:DECimals:REF {0}", decimals);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询测量值显示精度
      /// </summary>
      /// <returns></returns>
      public iResponse<int> GetMeasurementTemperatureDecimalNumber()
      {
         string commandtext = "DISPlay:DECimals:CHTemp?";
         // The decimal count for measured channel temperatures is parsed to int by AnalyzeInt32.
         AnalyseReturnValueHandler<int> analyzeHandler = this.AnalyzeInt32;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 设置测量值显示精度
      /// </summary>
      /// <param name="decimals">decimals = 2 返回 0.01 <para>decimals = 3 返回 0.001</para></param>
      /// <returns></returns>
      public iResponse SetMeasurementTemperatureDecimalNumber(int decimals)
      {
         // The value is sent as a bare integer with no range check.
         string commandtext = string.Format("DISPlay:DECimals:CHTemp {0}", decimals);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 读取电测精度
      /// </summary>
      /// <returns></returns>
      public iResponse<int> GetElectric()
      {
         string commandtext = "DISPlay:DECimals:ELECtric?";
         // The electrical-measurement decimal count is parsed to int by AnalyzeInt32.
         AnalyseReturnValueHandler<int> analyzeHandler = this.AnalyzeInt32;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 设置电测精度
      /// </summary>
      /// <param name="decimals">decimals = 2 返回 0.01 <para>decimals = 3 返回 0.001</para></param>
      /// <returns></returns>
      public iResponse<string> SetElectric(int decimals)
      {
         string commandtext = string.Format("DISPlay:DECimals:ELECtric {0}", decimals);
         // Unlike the other decimal setters, this one returns the reply text through
         // InnerGetString instead of using OnExecuteCheckError.
         return this.InnerGetString(commandtext);
      }
      #endregion

      #region 传感器
      /// <summary>
      /// 获取某类型的所有传感器的数量
      /// </summary>
      /// <param name="senorType"></param>
      /// <returns></returns>
      public iResponse<string> GetSensorCount(SenorTypes senorType)
      {
         // string.Format renders the enum by its member name, not its numeric value, which differs
         // from GetFunctionState's int cast. The count is returned as text, not parsed to int.
         string commandtext = string.Format("SENSor:COUNt? {0}", senorType);
         return this.InnerGetString(commandtext);

      }
      /// <summary>
      /// 获取指定区间内的传感器头信息
      /// <para>offset表示batidindex的位置,count表示跨度</para>
      /// </summary>
      /// <param name="sensorType"></param>
      /// <param name="offset"></param>
      /// <param name="count"></param>
      /// <returns></returns>
      public iResponse<List<Sensor>> GetSensorHeaderInformation(SenorTypes sensorType, int offset, int count)
      {
         // The type, offset and count are sent as three bare arguments: offset 10 and count 5 give
         // SENSor:CATalog? <type name>,10,5. AnalyzeSensorList builds the returned list from the
         // reply.
         string commandtext = string.Format("SENSor:CATalog? {0},{1},{2}", sensorType, offset, count);
         AnalyseReturnValueHandler<List<Sensor>> analyzeHandler = this.AnalyzeSensorList;
         return this.OnExecute(analyzeHandler, commandtext);

      }
      /// <summary>
      /// 以名称的方式读取传感器信息
      /// </summary>
      /// <param name="SensorName"></param>
      /// <returns></returns>
      public iResponse<Sensor> GetSensorInformationByName(string SensorName)
      {
         // The name is quoted, which is the only difference from GetSensorInformationById; both
         // parse the reply with AnalyzeSensor.
         string commandtext = string.Format("SENSor:INFormations? \"{0}\"", SensorName);
         AnalyseReturnValueHandler<Sensor> analyzeHandler = this.AnalyzeSensor;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 以ID的方式读取传感器信息
      /// </summary>
      /// <param name="SensorId"></param>
      /// <returns></returns>
      public iResponse<Sensor> GetSensorInformationById(string SensorId)
      {
         // The id is sent bare, without the quotes used for the name lookup.
         string commandtext = string.Format("SENSor:INFormations? {0}", SensorId);
         AnalyseReturnValueHandler<Sensor> analyzeHandler = this.AnalyzeSensor;
         return this.OnExecute(analyzeHandler, commandtext);
      }

      /// <summary>
      /// 添加新的传感器
      /// </summary>
      /// <param name="sensorType"></param>
      /// <param name="sensor"></param>
      /// <returns></returns>
      public iResponse NewSensor(SenorTypes sensorType, string sensorBase64)
      {
         // The Base64 text is passed through unchanged inside quotes. This method does not encode
         // anything itself, so the caller must supply already-encoded sensor data.
         string commandtext = string.Format("SENSor:SETSensorinfo:ADD {0},\"{1}\"", sensorType, sensorBase64);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 更新传感器
      /// </summary>
      /// <param name="sensor"></param>
      /// <returns></returns>
      public iResponse UpDateSensor(SenorTypes sensorType, string sensorBase64)
      {
         // This has the same form as NewSensor with the UPDate keyword, so it takes the same
         // caller-encoded Base64 payload.
         string commandtext = string.Format("SENSor:SETSensorinfo:UPDate {0},\"{1}\"", sensorType, sensorBase64);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 删除传感器
      /// </summary>
      /// <param name="sensorType"></param>
      /// <param name="sensrorIds"></param>
      /// <returns></returns>
      public iResponse DelSensor(SenorTypes sensorType, int[] sensorIds)
      {
         // The ids are joined with a trailing comma: [3,7,12] gives "3,7,12,", which the Substring
         // below trims to "3,7,12".
         string strSensorID = string.Empty;
         foreach (int item in sensorIds)
         {
            strSensorID = strSensorID + item.ToString() + ",";
         }
         // For an empty array, Length - 1 is -1, so Substring throws ArgumentOutOfRangeException
         // before any command is sent. A null array throws earlier, at the foreach.
         strSensorID = strSensorID.Substring(0, strSensorID.Length - 1);
         // The whole id list goes inside one pair of quotes, so the device receives the ids as a
         // single argument.
         string commandtext = string.Format("SENSor:Delete {0},\"{1}\"", sensorType, strSensorID);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询指定类型的传感器的指定条件
      /// </summary>
      /// <param name="senortype"></param>
      /// <param name="condition"></param>
      /// <returns></returns>
      public iResponse<string> SearchSensor(SenorTypes senortype, string condition)
      {
         // The condition is sent bare after the type name, so any commas inside it become extra
         // arguments.
         string commandtext = string.Format("SENSor:SEARch? {0},{1}", senortype, condition);
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 对内置设备的SN字段进行读写，查询ATC 104B内置传感器（铂电阻）的序列号。（只有铂电阻有SN号）
      /// <para>Query ATC 104B built-in sensors (platinum resistor) serial number. (SN code only platinum resistance) </para>
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetInnerSensorSerialNumber()
      {
         // The serial number is returned as raw text.
         string commandtext = "SENSor:INNer:SENSorinfo:SN?";
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 设置传感器序列号（只有铂电阻有SN号）
      /// </summary>
      /// <param name="sn"></param>
      /// <returns></returns>
      public iResponse<string> SetInnerSensorSerialNumber(string sn)
      {
         // The serial number is sent bare, so one containing a space or comma is split on the
         // device side; the reply text is returned.
         string commandtext = string.Format("SENSor:INNer:SENSorinfo:SN {0}", sn);
         return this.InnerGetString(commandtext);
      }
      #endregion

      #region 应用程序的数据
      /// <summary>
      /// 需要从本机读取数据的数量。读取数据值应仅限于磁盘文件目录\ ATC_IN \ APPLication \其中。
      /// <para>要读取或删除数据的应用程序的名称， 例如“REGistry”。 它也可以用于指示子文件目录结构的目录应用程序“ ” 例如 “”, 例如“sensor1:1/3”，其中1代表一个子文件夹，3代表文件夹的数量有可能被删除。</para>
      /// </summary>
      /// <param name="app"></param>
      /// <returns></returns>
      public iResponse<int> GetApplicationDataCount(string app)
      {
         // The app name is sent bare and the count reply is parsed to int with AnalyzeInt32.
         string commandtext = string.Format("APPLication:DATas:COUNt? {0}", app);
         AnalyseReturnValueHandler<int> analyzeHandler = this.AnalyzeInt32;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 读取所应用文件的数据
      /// <para>要读取或删除数据的应用程序的名称， 例如“数据”。 它也可以用于指示子文件目录结构的目录应用程序“ ”, 例如“Sensor1:1/3”，其中1代表一个子文件夹，3代表文件夹的数量有可能被删除。</para>
      /// </summary>
      /// <param name="app"></param>
      /// <param name="index"></param>
      /// <returns></returns>
      public iResponse<string> GetApplicationData(string app, int index)
      {
         // The app and index are sent bare and comma-separated: index 0 gives
         // APPLication:DATas:DATa? <app>,0.
         string commandtext = string.Format("APPLication:DATas:DATa? {0},{1}", app, index);
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 删除指定文件
      /// <para>要读取或删除数据的应用程序的名称， 例如“数据”。 它也可以用于指示子文件目录结构的目录应用程序“ ”, 例如“Sensor1:1/3”，其中1代表一个子文件夹，3代表文件夹的数量有可能被删除。</para>
      /// <para>index为配置数据文件顺序的数字文件，例如酒井命令模式添加命令，索引是logo.bmp文件中数字n</para>
      /// </summary>
      /// <param name="app"></param>
      /// <param name="index"></param>
      /// <returns></returns>
      public iResponse DelApplicationData(string app, string index)
      {
         // The index here is a string, sent bare after the app name, unlike the int index of
         // GetApplicationData.
         string commandtext = string.Format("APPLication:DATas:DELete {0},{1}", app, index);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 报告错误信息到控制台
      /// <para>path表示指定文件的绝对路径</para>
      /// </summary>
      /// <param name="path"></param>
      /// <returns></returns>
      public iResponse<int> GetApplicationDataLength(string path)
      {
         // The path is quoted so separators and spaces in it stay in one argument, and the length
         // reply is parsed to int.
         string commandtext = string.Format("APPLication:DATas:DIAGnosis:RESult:LENGth? \"{0}\"", path);
         AnalyseReturnValueHandler<int> analyzeHandler = this.AnalyzeInt32;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 读取报警记录数据
      /// </summary>
      /// <param name="command"></param>
      /// <returns></returns>
      public iResponse<Sensor> GetApplicationDatas(string path, int index, int count)
      {
         // Only the path is quoted; index and count follow as bare integers, for example
         // "<path>",0,20.
         string commandtext = string.Format("APPLication:DATas:DIAGnosis:RESult:DATa? \"{0}\",{1},{2}", path, index, count);
         // The result is parsed by AnalyzeSensorData into a single Sensor object.
         AnalyseReturnValueHandler<Sensor> analyzeHandler = this.AnalyzeSensorData;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      #endregion

      #region 内存与日志
      /// <summary>
      /// 请求本地机系统的总内存量及可用内存量。
      /// </summary>
      /// <returns></returns>
      public iResponse<int[]> MemorySize()
      {
         string commandtext = "MMEMory:FREE:ALL?";
         // The same AnalyzeInt32Array handler serves this and the two other MMEMory size queries,
         // so every size value is read as an int.
         AnalyseReturnValueHandler<int[]> analyzeHandler = this.AnalyzeInt32Array;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 请求指定磁盘的总内存量及可用内存量。
      /// </summary>
      /// <param name="diskName"></param>
      /// <returns></returns>
      public iResponse<int[]> DiskSize(string diskName)
      {
         // The disk name is sent bare, whereas MemoryCatalog quotes its directory name.
         string commandtext = string.Format("MMEMory:DISK:FREE? {0}", diskName);
         AnalyseReturnValueHandler<int[]> analyzeHandler = this.AnalyzeInt32Array;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 请求指定子目录的内存信息（当前目录）。
      /// <para>包括该目录的总内存，可用内存及文件个数。</para>
      /// </summary>
      /// <param name="directotyName"></param>
      /// <returns></returns>
      public iResponse<int[]> MemoryCatalog(string directotyName)
      {
         // The directory name is quoted, and the reply is read as an int array like the other size
         // queries.
         string commandtext = string.Format("MMEMory:CATalog? \"{0}\"", directotyName);
         AnalyseReturnValueHandler<int[]> analyzeHandler = this.AnalyzeInt32Array;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 当指定文件存在时，返回「1」；当指定文件不存在时，返回「0」。
      /// </summary>
      /// <param name="directotyName"></param>
      /// <returns></returns>
      public iResponse<bool> QueryfileExists(string filename)
      {
         string commandtext = string.Format("MMEMory:EXISt:FILE? \"{0}\"", filename);
         // AnalyzeByte turns the "1" or "0" reply into a bool.
         AnalyseReturnValueHandler<bool> analyzeHandler = this.AnalyzeByte;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 当指定目录存在时，返回「1」；当指定目录不存在时，返回「0」。
      /// </summary>
      /// <param name="directotyName"></param>
      /// <returns></returns>
      public iResponse<bool> QueryDirectoryExists(string directoryName)
      {
         string commandtext = string.Format("MMEMory:EXISt:DIREctory? \"{0}\"", directoryName);
         // The directory form uses the same AnalyzeByte handler as QueryfileExists, with only the
         // keyword changed.
         AnalyseReturnValueHandler<bool> analyzeHandler = this.AnalyzeByte;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 对指定文件名进行写操作或询问指定文件名的数据。
      /// </summary>
      /// <param name="filename"></param>
      /// <param name="data"></param>
      /// <returns></returns>
      public iResponse<string> WriteDataToFile(string filename, string data, string seat)
      {
         // The filename and data are quoted, so a comma in the data stays within one argument;
         // seat is sent bare.
         string commandtext = string.Format("MMEMory:DATA \"{0}\",\"{1}\",{2}", filename, data, seat);
         // The reply text to the write is returned to the caller.
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 获取指定文件数据
      /// </summary>
      /// <param name="fileName"></param>
      /// <returns></returns>
      public iResponse<string> GetFileData(string fileName)
      {
         // The file contents come back as one string.
         string commandtext = string.Format("MMEMory:DATA? \"{0}\"", fileName);
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 将文件解压缩到指定目录下。
      /// </summary>
      /// <param name="filename"></param>
      /// <param name="path"></param>
      /// <param name="password"></param>
      /// <returns></returns>
      public iResponse UnzipfileSpecifiedDirectory(string filename, string path, string password,int filesize)
      {
         string commandtext = string.Format("MMEMory:UNPAck \"{0}\",\"{1}\",\"{2}\"", filename, path, password);
         // The first iPolicy argument grows linearly with filesize: filesize 4 gives 4*15*1000 =
         // 60000. In the default unchecked context, a filesize above 143165 makes the product
         // exceed int.MaxValue and wrap to a negative number.
         int time = filesize * 15 * 1000;

         // Only this command scales its iPolicy with the input; the other two policy arguments
         // stay fixed at 200 and 3.
         return this.OnExecuteCheckError(new iPolicy(time, 200, 3), commandtext);
      }
      /// <summary>
      /// 删除指定文件
      /// </summary>
      /// <param name="path"></param>
      /// <returns></returns>
      public iResponse<string> Delfile(string fileName)
      {
         // The delete returns the reply text rather than just an error check.
         string commandtext = string.Format("MMEMory:DELete \"{0}\"", fileName);
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 在指定密钥的配置文件中写一个值。
      /// </summary>
      /// <param name="fileName"></param>
      /// <param name="data"></param>
      /// <returns></returns>
      public iResponse WriteDataInConfiguration(string fileName, string data)
      {
         // Both values are sent bare and comma-joined, so a comma inside data adds another
         // argument.
         string commandtext = string.Format("MMEMory:VALue {0},{1}", fileName, data);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询在配置文件中指定的密钥的值。
      /// </summary>
      /// <param name="fileName"></param>
      /// <param name="data"></param>
      /// <returns></returns>
      public iResponse<string> GetDataInConfiguration(string fileName, string key)
      {
         // The query form quotes both file name and key, unlike the bare arguments of
         // WriteDataInConfiguration.
         string commandtext = string.Format("MMEMory:VALue?  \"{0}\",\"{1}\"", fileName, key);
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 写入指定的文件名文件。
      /// </summary>
      /// <param name="fileName"></param>
      /// <param name="data"></param>
      /// <param name="crc"></param>
      /// <returns></returns>
      public iResponse WriteFile(string fileName, string data, string crc)
      {
         // All three arguments are bare. The crc is supplied by the caller and not computed here,
         // so it must already match data.
         string commandtext = string.Format("MMEMory:FILE {0},{1},{2}", fileName, data, crc);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 对每个文件计算校验码，该结果应与被修改的文件比较。
      /// </summary>
      /// <param name="fileName"></param>
      /// <param name="checkOut"></param>
      /// <returns></returns>
      public iResponse CalculationFileCheckCode(string fileName, string checkOut)
      {
         // Although this is a query, it goes through OnExecuteCheckError, so only the error
         // outcome is returned and no checksum value reaches the caller.
         string commandtext = string.Format("MMEMory:CHECk? {0},{1}", fileName, checkOut);
         return this.OnExecuteCheckError(commandtext);
      }
      #endregion

      #region 诊断
      /// <summary>
      /// 查询ATC定义的自由区使用的TAG
      /// 
      /// Query ATC definition of the free area use TAG
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetHostTagValues()
      {
         // The tag is returned as raw text.
         string commandtext = "DIAGnostic:TAG?";
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 设置本机配置文件中的TAG字段值。
      /// </summary>
      /// <param name="tag"></param>
      /// <returns></returns>
      public iResponse SetHostTagValues(string tag)
      {
         // The tag is sent bare after a space.
         string commandtext = string.Format("DIAGnostic:TAG {0}", tag);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询该仪器的产品名称。
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetHostName()
      {
         // string.Format with no arguments just returns the literal text.
         string commandtext = string.Format("DIAGnostic:NAME?");
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 设置仪器名字
      /// </summary>
      /// <param name="name"></param>
      /// <returns></returns>
      public iResponse<string> SetHostName(string name)
      {
         // The name is sent bare, and the reply text is returned instead of only an error check.
         string commandtext = string.Format("DIAGnostic:NAME {0}", name);
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 查询ATC定义的自由区使用的GUID
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetHostGuid()
      {
         // The GUID is returned as text, not parsed into a Guid.
         string commandtext = "DIAGnostic:GUID?";
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 设置GUID
      /// </summary>
      /// <param name="guid"></param>
      /// <returns></returns>
      public iResponse SetHostGuid(Guid guid)
      {
         // Guid.ToString() uses the default "D" format: 36 characters, 32 hex digits in
         // hyphen-separated groups of 8-4-4-4-12, with no braces.
         string commandtext = string.Format("DIAGnostic:GUID {0}", guid.ToString());
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询自定义的主机配置文件的键值
      /// </summary>
      /// <param name="keyName"></param>
      /// <returns></returns>
      public iResponse<string> GetHostCustomField(string keyName)
      {
         // The key name is sent bare, and the value comes back as text.
         string commandtext = string.Format("DIAGnostic:HOST? {0}", keyName);
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 设置自定义的主机配置文件的键值
      /// </summary>
      /// <param name="keyName"></param>
      /// <param name="value"></param>
      /// <returns></returns>
      public iResponse SetHostCustomField(string keyName, string value)
      {
         // The key and value are sent bare and comma-joined, so a comma in value splits it into
         // two arguments.
         string commandtext = string.Format("DIAGnostic:HOST {0},{1}", keyName, value);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询某配置文件指定段和指定键的值     
      /// </summary>
      /// <param name="fileName"></param>
      /// <param name="section"></param>
      /// <param name="key"></param>
      /// <returns></returns>
      public iResponse<string> GetConfigurationFile(string fileName, string section, string key)
      {
         // File, section and key are sent as three bare comma-separated arguments, so none of them
         // may contain a comma.
         string commandtext = string.Format("DIAGnostic:PROFile? {0},{1},{2}", fileName, section, key);
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 设置某配置文件指定段和指定键的值   
      /// </summary>
      /// <param name="fileName"></param>
      /// <param name="section"></param>
      /// <param name="key"></param>
      /// <param name="value"></param>
      /// <returns></returns>
      public iResponse SetConfigurationFile(string fileName, string section, string key, string value)
      {
         // This takes the same three arguments as GetConfigurationFile, plus the value as a fourth
         // bare argument.
         string commandtext = string.Format("DIAGnostic:PROFile {0},{1},{2},{3}", fileName, section, key, value);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询主机所有软件的版本号。
      /// </summary>
      /// <returns></returns>
      public iResponse<iVersion> GetHostSoftwareVersionNumberAll()
      {
         // The three version queries differ only in their argument (ALL, a file name, or none),
         // and each reply is parsed by InnerGetiVersion.
         string commandtext = "DIAGnostic:VERSion? ALL";
         return this.InnerGetiVersion(commandtext);
      }
      /// <summary>
      /// 查询某软件的版本号。
      /// </summary>
      /// <returns></returns>
      public iResponse<iVersion> GetHostSoftwareVersionNumberByName(string fileName)
      {
         string commandtext = string.Format("DIAGnostic:VERSion? {0}", fileName);
         // The file name is sent bare after a space.
         return this.InnerGetiVersion(commandtext);
      }
      /// <summary>
      /// 查询被ATC软件使用的文件的版本号。
      /// </summary>
      /// <returns></returns>
      public iResponse<iVersion> GetHostSoftwareVersionNumber()
      {
         string commandtext = "DIAGnostic:VERSion?";
         // The query is sent with no argument.
         return this.InnerGetiVersion(commandtext);
      }


      /// <summary>
      /// 查询取得控制器各种功能的启用状态（ON/OFF）
      /// </summary>
      /// <returns></returns>
      public iResponse<List<bool>> GetFunctionState(FunctionType FUCtype)
      {
         // The enum is cast to int, so its numeric value is sent rather than its name.
         // AnalyzeFeatures turns the reply into a list of bools.
         string commandtext = "DIAGnostic:FEATures:ENABle? " + (int)FUCtype;
         AnalyseReturnValueHandler<List<bool>> analyzeHandler = this.AnalyzeFeatures;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 设置控制器各种功能的启用状态（ON/OFF）， 如下所示
      /// </summary>
      /// <returns></returns>
      public iResponse SetFunctionState(FunctionType FUCtype, bool isOpen)
      {
         // true becomes "1" and false "0", so a member with value 2 and true yields
         // DIAGnostic:FEATures:ENABle 2,1.
         string data = isOpen ? "1" : "0";
         string commandtext = string.Format("DIAGnostic:FEATures:ENABle {0},{1}", (int)FUCtype, data);
         return this.OnExecuteCheckError(commandtext);
      }

      /// <summary>
      /// 机器通道，清除实测记录(能导致清除记录必须重启机器)
      /// </summary>
      /// <param name="Address"></param>
      /// <returns></returns>
      public iResponse ClearActionValues(int channel)
      {
         // The channel is appended with no separator: channel 3 gives ...CLS:STACtions3. No range
         // check is made.
         string commandtext = string.Format("DIAGnostic:ElECtricity:CLS:STACtions{0}",channel);
         return this.OnExecuteCheckError(commandtext);
      }

      /// <summary>
      /// 获取机器工作环境温度
      /// </summary>
      /// <returns></returns>
      public iResponse<Temperature> GetRoomTemp()
      {
         string commandtext = "DIAGnostic:CONTroller:ROOMtemp?";
         // AnalyzeRoomTemp converts the reply into a Temperature value.
         AnalyseReturnValueHandler<Temperature> analyzeHandler = this.AnalyzeRoomTemp;
         return this.OnExecute(analyzeHandler, commandtext);
      }


      /// <summary>
      /// 软件升级
      /// </summary>
      /// <returns></returns>
      public iResponse SoftwareUpgrade(string fileName)
      {
         // This path bypasses OnExecuteCheckError and calls ExetuteNonQuery directly.
         List<iResult> iResults = new List<iResult>();
         iResult iResult = this.ExetuteNonQuery(string.Format("DIAGnostic:SYSTem:UPDAte \"{0}\"", fileName));//解压缩文件到ATC_IN/SYSTem/UPDAte/文件夹下
         iResults.Add(iResult);
         // The single iResult is wrapped in a one-element list, so the response reflects exactly
         // that one command.
         return new iResponse(iResults);
      }

      /// <summary>
      /// 查询主机的说明
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetEquipment()
      {
         // The description comes back as raw reply text.
         string commandtext = "DIAGnostic:SYSTem:VPID?";
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 设置主机说明，重启生效
      /// </summary>
      /// <param name="equipment">MICRosoft 或 TelveRia</param>
      /// <returns></returns>
      public iResponse SetEquipment(string equipment)
      {
         // The value is sent bare after a space.
         string commandtext = string.Format("DIAGnostic:SYSTem:VPID {0}", equipment);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 从机器硬盘中删除程序的配置文件和日志文件。
      /// password不填写就是空白隔开
      /// </summary>
      /// <returns></returns>
      public iResponse ResetFactory(string password)
      {
         // string.Format renders a null password as empty, so null or empty both send the keyword
         // followed only by a space.
         string commandtext = string.Format("DIAGnostic:SYSTem:RESTore {0}", password);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询当前显示的Logo
      /// </summary>
      /// <returns></returns>
      public iResponse<List<StartupLogosModel>> QueryCurrentLogo()
      {
         string commandtext = "DIAGnostic:LOGO?";
         // AnalyzeLOGO builds the list of logo enum values from the reply.
         AnalyseReturnValueHandler<List<StartupLogosModel>> analyzeHandler = this.AnalyzeLOGO;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 更换显示的Logo
      /// </summary>
      /// <param name="logo"></param>
      /// <returns></returns>
      public iResponse SetOpenLogo(StartupLogosModel logo)
      {
         string logoName = string.Empty;
         // The two recognized members each map to a fixed .bmp file name. Any other value leaves
         // logoName empty, so DIAGnostic:LOGO "" is sent.
         if (logo == StartupLogosModel.ConST) logoName = "ConST.bmp";
         else if (logo == StartupLogosModel.Telveria) logoName = "Telveria.bmp";
         string commandtext = string.Format("DIAGnostic:LOGO \"{0}\"", logoName);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 删除显示的Logo
      /// </summary>
      /// <param name="logosModel"></param>
      /// <returns></returns>
      public iResponse DelLogo(StartupLogosModel logosModel)
      {
         string logoName = string.Empty;
         // This mapping repeats the one in SetOpenLogo, so adding a logo means updating both
         // methods.
         if (logosModel == StartupLogosModel.ConST) logoName = "ConST.bmp";
         else if (logosModel == StartupLogosModel.Telveria) logoName = "Telveria.bmp";
         string commandtext = string.Format("DIAGnostic:LOGO:DELete \"{0}\"", logoName);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 算法模块使用，不用考虑
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetVersionNumber()
      {
         // This fixed command text is sent unchanged, and the reply is returned as a string.
         string commandtext = "#(1:255):R:OVER";
         return this.InnerGetString(commandtext);
      }
      /// <summary>
      /// 设置温控半自动参数
      /// <para>TargetTemperature表示控制温度、DiffTemperature表示过度区间、SlewRate控制过温温度（范围10 - 200）关键的是要<TargetTemperature>-<DiffTemperature>≥-100和0through<TargetTemperature>-<DiffTemperature>≥-100</para>
      /// </summary>
      /// <param name="TemperatureLowLevel"></param>
      /// <param name="TemperatureHighLevel"></param>
      /// <returns></returns>
      public iResponse SetSemiAutomaticControlState(string TargetTemperature, string DiffTemperature, string SlewRate)
      {
         // The three values are sent bare and comma-joined with no range check here, so any limit
         // is enforced only by the device's reply.
         string commandtext = string.Format("SENSe:CONTrol:STATus:SEMiAuto {0},{1},{2}", TargetTemperature, DiffTemperature, SlewRate);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 设置温控手动参数
      /// <para>lowlevel设置温控低档位温度 highlevle设置温控高档温度 fanduty设置风扇转速 airvalue设置制冷阀门位置</para>
      /// </summary>
      /// <param name="lowlevel"></param>
      /// <param name="highlevle"></param>
      /// <param name="fanduty"></param>
      /// <param name="airvalue"></param>
      /// <returns></returns>
      public iResponse SetManualTemperatureControl(string lowlevel, string highlevle, string fanduty, string airvalue)
      {
         // The four values are sent bare in the order low level, high level, fan duty, valve
         // position, so swapping arguments changes the meaning on the device.
         string commandtext = string.Format("SENSe:CONTrol:STATus:MANual {0},{1},{2},{3}", lowlevel, highlevle, fanduty, airvalue);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 开启和关闭半自动模式
      /// </summary>
      /// <param name="TargetTemperature"></param>
      /// <param name="DiffTemperature"></param>
      /// <param name="SlewRate"></param>
      /// <returns></returns>
      public iResponse SetOpenSemiAutomaticControlState(OpenCloseState switchState)
      {
         string strData = "0";
         // Only Open sends "1"; any other state sends "0".
         if (switchState == OpenCloseState.Open) strData = "1";
         // The state digit is sent as the argument after a space.
         string commandtext = string.Format("SENSe:CONTrol:SEMiauto {0}", strData);
         return this.OnExecuteCheckError(commandtext);
      }
      /// <summary>
      /// 查询设定值与当前温度
      /// </summary>
      /// <returns></returns>
      public iResponse<MEASureData> GetPvValues()
      {
         string commandtext = "MEASure:PV?";
         // AnalyzeMEASure parses the PV reply into MEASureData.
         AnalyseReturnValueHandler<MEASureData> analyzeHandler = this.AnalyzeMEASure;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      /// <summary>
      /// 查询温度的原始值
      /// <para>10进制原始值除以4000=传感器电压值，根据传感器电压值和传感器状态条件，在数学上可以查询出各传感器的温度值</para>
      /// </summary>
      /// <returns></returns>
      public iResponse<MEASureData> GetOriginalValues()
      {
         string commandtext = "MEASure:SV?";
         // The SV reply fills the same MEASureData type, but it is parsed by AnalyzeMEASureRaw
         // instead of AnalyzeMEASure.
         AnalyseReturnValueHandler<MEASureData> analyzeHandler = this.AnalyzeMEASureRaw;
         return this.OnExecute(analyzeHandler, commandtext);
      }
      #endregion
      #region 发送底层指令


      /// <summary>
      /// 发送cpp指令的SCPI
      /// </summary>
      /// <typeparam name="T"></typeparam>
      /// <param name="command"></param>
      /// <param name="analyseHandler"></param>
      /// <returns></returns>
      public iResponse<T> ControlTransmissionInstruction<T>(iCPPICommand command, AnalyseReturnValueHandler<T> analyseHandler)
      {
         // The command bytes are Base64-encoded, so {1,2,3} becomes "AQID". The Base64 alphabet
         // has no quote or comma, so the payload always fits in one quoted argument. A null
         // command or null Data throws before anything is sent.
         string commandtext = string.Format("DIAGnostic:CONTroller:COMMand \"{0}\"", Convert.ToBase64String(command.Data));
         // The caller's handler parses the reply, and the same fixed iPolicy values are used by
         // all four transmission methods.
         return this.OnExecute(analyseHandler, new iPolicy(3000, 600, 5), commandtext); ;
      }
      /// <summary>
      /// 发送cpp指令的SCPI
      /// </summary>
      /// <typeparam name="T"></typeparam>
      /// <param name="command"></param>
      /// <param name="analyseHandler"></param>
      /// <returns></returns>
      public iResponse<T> ElectricalTransmissionInstruction<T>(iCPPICommand command, AnalyseReturnValueHandler<T> analyseHandler)
      {
         // This differs from ControlTransmissionInstruction only by the ElECtricity keyword.
         string commandtext = string.Format("DIAGnostic:ElECtricity:COMMand \"{0}\"", Convert.ToBase64String(command.Data));
         return this.OnExecute(analyseHandler, new iPolicy(3000, 600, 5), commandtext); ;
      }

      /// <summary>
      /// 发送cpp指令的SCPI
      /// </summary>
      /// <param name="command"></param>
      /// <returns></returns>

      public iResponse ControlTransmissionInstruction(iCPPICommand command)
      {
         // The non-generic overload sends the same text but reports only the error outcome, with
         // no parsed reply.
         string commandtext = string.Format("DIAGnostic:CONTroller:COMMand \"{0}\"", Convert.ToBase64String(command.Data));
         return this.OnExecuteCheckError(new iPolicy(3000, 600, 5), commandtext); ;
      }
      /// <summary>
      /// 发送cpp指令的SCPI
      /// </summary>
      /// <param name="command"></param>
      /// <returns></returns>
      public iResponse ElectricalTransmissionInstruction(iCPPICommand command)
      {
         // This is the electrical-path twin of the non-generic controller overload.
         string commandtext = string.Format("DIAGnostic:ElECtricity:COMMand \"{0}\"", Convert.ToBase64String(command.Data));
         return this.OnExecuteCheckError(new iPolicy(3000, 600, 5), commandtext); ;
      }



      /// <summary>
      /// 发送测量数据（供外调线试验机使用）
      /// </summary>
      /// <returns></returns>
      public iResponse SetElectricalState(string value)
      {
         // The value is passed bare after a space.
         string commandtext = string.Format("SENSe:ELECtricity:TEST {0}", value);
         return this.OnExecuteCheckError(commandtext);
      }

      /// <summary>
      /// 查询控制器SN
      /// </summary>
      /// <returns></returns>
      public iResponse<string> GetControlSN()
      {
         string commandtext = "DIAGnostic:CONTroller:IDN?";
         iResponse<string> response = this.InnerGetString(commandtext);
         // Trim runs only on a correct response, so a failed response's Result is left untouched.
         if (response.IsCorrect)
         {
            // Trim strips leading and trailing whitespace, including line breaks, so "  X1\r\n"
            // becomes "X1".
            response.Result = response.Result.Trim();
         }
         return response;
      }
      #endregion

   }
}
