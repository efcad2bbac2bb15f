/*
 * Builds SCPI-style text commands for the controller's system settings (error queue, home screen,
 * screen lock, version strings, date and time, sounds, language, WLAN, Ethernet, Bluetooth,
 * display and power timers, diagnostics, file storage, CSV format, theme and data counts) and
 * hands each one to a base-class helper. Setters mostly go through OnExecuteCheckError, plain
 * reads through InnerGetString, InnerGetOpenCloseState and similar typed helpers, and composite
 * replies through OnExecute with a parser delegate that reads the reply fields by position.
 * QueryAndDel and SetReboot call ExetuteNonQuery directly and wrap its single iResult in an
 * iResponse themselves. SetWifiState and SetBlueToothState follow a set with a read-back and
 * compare the two, and RTCCheck builds on the combined date-time read. No method keeps state of
 * its own, so calls can be made in any order except where one command starts work that another
 * reads back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.APC2.Data;
using DataType = Selbera.Comm.Devices.APC2.Data.DataType;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 可编程三级控制器
    /// </summary>
    public partial class APC2Base : SCPI_ECHO_BaseDevice
    {
        /// <summary>
        /// 查询指令来查询错误队列，清空设备的错误队列
        /// </summary>
        public iResponse QueryAndDel()
        {
            List<iResult> results = new List<iResult>();
            // The error query is sent through ExetuteNonQuery rather than a typed read helper, and
            // its single iResult is wrapped in a one-item list so the caller still receives an
            // ordinary iResponse.
            iResult resul = ExetuteNonQuery("SYSTem:ERRor:NEXT?");
            results.Add(resul);
            return new iResponse(results);
        }
        /// <summary>
        /// 设备回到首页。
        /// </summary>
        /// <returns></returns>
        public iResponse SetDeviceGoBackToMainForm()
        {
            const string cmd = "SYSTem:HOME";
            // The command takes no argument and goes through OnExecuteCheckError, the helper most
            // setters in this class use.
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取锁屏状态。
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> GetLockScreenState()
        {
            const string cmd = "SYSTem:LOCK?";
            // InnerGetBoolean decodes the LOCK? reply into a bool; the setter below writes the
            // same keyword with 1 or 0.
            return InnerGetBoolean(cmd);
        }

        /// <summary>
        /// 设置锁屏状态。
        /// </summary>
        /// <param name="isLock">是否锁屏</param>
        /// <returns></returns>
        public iResponse SetLockScreenState(bool isLock)
        {
            // Convert.ToInt32 turns true into 1 and false into 0, so locking sends "SYSTem:LOCK 1"
            // and unlocking sends "SYSTem:LOCK 0".
            string cmd = "SYSTem:LOCK " + Convert.ToInt32(isLock).ToString();
            return OnExecuteCheckError(cmd);
        }

        #region 获取软件版本
        /// <summary>
        /// 得到应用程序版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetiVersion_Application()
        {
            // The quoted selector names the component and the kind of version; each selector is
            // used by two methods, one decoding the reply into an iVersion and one returning the
            // raw text.
            const string cmd = "SYSTem:VERSion? \"APPLication\"";
            return InnerGetiVersion(cmd);
        }
        /// <summary>
        /// 得到应用程序版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetVersion_Application()
        {
            // Same command as GetiVersion_Application, but InnerGetString hands back the reply as
            // a string instead of an iVersion.
            const string cmd = "SYSTem:VERSion? \"APPLication\"";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 获得服务器超媒体固件版本号。
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetiVersion_OS()
        {
            // OS selectors come in two forms, OS:FIRMware here and OS:HARDware in the Hard methods
            // below; the quotes are part of the command text.
            const string cmd = "SYSTem:VERSion? \"OS:FIRMware\"";
            return InnerGetiVersion(cmd);
        }
        /// <summary>
        /// 获得服务器超媒体固件版本号。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetVersion_OS()
        {
            const string cmd = "SYSTem:VERSion? \"OS:FIRMware\"";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 获得服务器超媒体硬件版本号。
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetHardiVersion_OS()
        {
            // The Hard variants differ from their firmware counterparts only in the HARDware part
            // of the selector.
            const string cmd = "SYSTem:VERSion? \"OS:HARDware\"";
            return InnerGetiVersion(cmd);
        }
        /// <summary>
        /// 获得服务器超媒体硬件版本号。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHardVersion_OS()
        {
            const string cmd = "SYSTem:VERSion? \"OS:HARDware\"";
            return InnerGetString(cmd);
        }

        /// <summary>
        /// 获得设备超媒体固件版本号。
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetiVersion_Controller()
        {
            // CONTroller selectors follow the same FIRMware and HARDware pattern as the OS ones.
            const string cmd = "SYSTem:VERSion? \"CONTroller:FIRMware\"";
            return InnerGetiVersion(cmd);
        }
        /// <summary>
        /// 获得设备超媒体固件版本号。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetVersion_Controller()
        {
            const string cmd = "SYSTem:VERSion? \"CONTroller:FIRMware\"";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 获得设备超媒体硬件版本号。
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetHardiVersion_Controller()
        {
            const string cmd = "SYSTem:VERSion? \"CONTroller:HARDware\"";
            return InnerGetiVersion(cmd);
        }
        /// <summary>
        /// 获得设备超媒体硬件版本号。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHardVersion_Controller()
        {
            const string cmd = "SYSTem:VERSion? \"CONTroller:HARDware\"";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 获得模块超媒体固件版本号。
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetiVersion_Electricity()
        {
            // The keyword is spelled ElECtricity in all four Electricity methods and is sent
            // exactly as written.
            const string cmd = "SYSTem:VERSion? \"ElECtricity:FIRMware\"";
            return InnerGetiVersion(cmd);
        }
        /// <summary>
        /// 获得模块超媒体固件版本号。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetVersion_Electricity()
        {
            const string cmd = "SYSTem:VERSion? \"ElECtricity:FIRMware\"";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 获得放大器超媒体硬件版本号。
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetHardiVersion_Electricity()
        {
            const string cmd = "SYSTem:VERSion? \"ElECtricity:HARDware\"";
            return InnerGetiVersion(cmd);
        }
        /// <summary>
        /// 获得放大器超媒体硬件版本号。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHardVersion_Electricity()
        {
            const string cmd = "SYSTem:VERSion? \"ElECtricity:HARDware\"";
            return InnerGetString(cmd);
        }
        #endregion
        #region 日期、时间
        /// <summary>
        /// 得到服务器的日期。
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetSystemDate()
        {
            const string cmdDate = "SYSTem:DATE?";
            // The DATE? reply is handed to ParseData, a parser separate from the ParseDateTime
            // used for the manufacture date.
            return OnExecute(ParseData, cmdDate);
        }
        /// <summary>
        /// 设置服务器日期。
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public iResponse SetSystemDate(DateTime dateTime)
        {
            // Year, month and day are sent as plain integers joined by commas with no zero
            // padding, so month 3 and day 7 end the command with ",3,7".
            string strDatatime = dateTime.Year.ToString() + "," + dateTime.Month.ToString() +
                                    "," + dateTime.Day.ToString();
            string cmd = "SYSTem:DATE " + strDatatime;
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 得到服务器的时间。
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetSystemTime()
        {
            const string cmdDate = "SYSTem:TIME?";
            // The TIME? reply goes to parseTime; GetSystemDateTime sends this same query together
            // with DATE?.
            return OnExecute(parseTime, cmdDate);
        }
        /// <summary>
        /// 设置服务器时间
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public iResponse SetSystemTime(DateTime dateTime)
        {
            // Hour, minute and second go as plain integers from the 24-hour DateTime fields, so
            // 9:05:07 is sent as "SYSTem:TIME 9,5,7" and 21:05:07 as "SYSTem:TIME 21,5,7".
            string strDatatime = dateTime.Hour.ToString() + "," + dateTime.Minute.ToString() +
                                    "," + dateTime.Second.ToString();
            string cmd = "SYSTem:TIME " + strDatatime;
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置时间格式。
        /// </summary>
        /// <param name="is24hour">12/24</param>
        /// <param name="UTCnum"></param>
        public iResponse SetSystemTimeFormat(bool is24hour, int UTCnum)
        {
            // is24hour becomes 1 or 0 and UTCnum is inserted as an integer, so (true, 8) sends
            // "SYSTem:TIME:FORMat 1,8".
            string cmd = string.Format("SYSTem:TIME:FORMat {0},{1}", Convert.ToInt32(is24hour), UTCnum);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置仪器出厂日期
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public iResponse SetManufactureDate(DateTime dateTime)
        {
            // Unlike SetSystemDate, the parts are joined with hyphens and sent as the value of the
            // MfrDate key under DIAGnostic:HOST, so month 3 and day 7 end the command with "-3-7".
            string strDatatime = dateTime.Year.ToString() + "-" + dateTime.Month.ToString() +
                                    "-" + dateTime.Day.ToString();
            string cmd = "DIAGnostic:HOST MfrDate," + strDatatime;
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 得到仪器出厂日期
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetManufactureDate()
        {
            const string cmd = "DIAGnostic:HOST? MfrDate";
            // Read back through the same MfrDate key that SetManufactureDate writes, and decoded
            // by ParseDateTime.
            return OnExecute(ParseDateTime, cmd);
        }
        /// <summary>
        /// 通过组合指令一次性获取日期时间的值。设备上无对应指令
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetSystemDateTime()
        {
            const string cmdDate = "SYSTem:DATE?";
            const string cmdTime = "SYSTem:TIME?";
            // Both queries go to a single OnExecute call together with the count 2, and
            // analyseDateTime builds one DateTime from the two replies; RTCCheck relies on this
            // combined value.
            return OnExecute(analyseDateTime, 2, cmdDate, cmdTime);
        }
        /// <summary>
        /// 获得系统最后被校准的日期时间
        /// </summary>
        /// <returns></returns>
        public iResponse<SystemCalbrationTimeInfo> GetSystemCalbrationTimeInfo()
        {
            const string cmdDate = "DIAGnostic:SYSTem:CDATe?";
            // The calibration-date query is decoded by analyseSystemCalbrationTimeInfo into a
            // SystemCalbrationTimeInfo object rather than a bare DateTime.
            return OnExecute(analyseSystemCalbrationTimeInfo, cmdDate);
        }

        /// <summary>
        /// 比较设备时间和给定时间，相差小于20秒视为相近
        /// </summary>
        /// <param name="time">要比较的时间，通常取当前时间</param>
        /// <returns>true 时间相近；false 时间不相近</returns>
        public bool RTCCheck(DateTime time)
        {
            // Date and time are read together so the comparison covers both; only the Result of
            // the response is used.
            iResponse<DateTime> respTime = GetSystemDateTime();
            // The difference is device time minus the given time, so it is negative when the
            // device clock is behind.
            TimeSpan timeSpan = respTime.Result - time;
            // Taking the absolute value makes the check symmetric: 15 s ahead or 15 s behind
            // returns true, while a gap of exactly 20 s returns false because the bound is strict.
            if (Math.Abs(timeSpan.TotalSeconds) < 20.0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #region 系统声音设置
        /// <summary>
        /// 查系统操作提示声音功能状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetKeyToneState()
        {
            // Each sound setting has its own keyword (TBEEp, PBEEp, ORBEep, STBEep, SHBEep); the
            // getter sends it with ? and decodes through InnerGetOpenCloseState, the setter sends
            // it with a number.
            const string cmd = "SYSTem:TBEEp?";
            return InnerGetOpenCloseState(cmd);
        }
        /// <summary>
        /// 设置系统操作提示声音功能状态
        /// </summary>
        /// <param name="isUse"></param>
        public iResponse SetKeyToneState(OpenCloseState isUse)
        {
            // Convert.ToInt32 on the enum sends its underlying integer value, not its member name;
            // every beep setter in this region uses the same encoding.
            string cmd = "SYSTem:TBEEp " + Convert.ToInt32(isUse).ToString();
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 查系统轻触功能声音状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetPromptSoundState()
        {
            // Query and setter below share the PBEEp keyword, so a value set by
            // SetPromptSoundState is what this method reads.
            const string cmd = "SYSTem:PBEEp?";
            return InnerGetOpenCloseState(cmd);
        }
        /// <summary>
        /// 设置系统操作提示声音功能状态
        /// </summary>
        /// <param name="isUse"></param>
        public iResponse SetPromptSoundState(OpenCloseState isUse)
        {
            // Encoded the same way as SetKeyToneState, with the enum's underlying integer.
            string cmd = "SYSTem:PBEEp " + Convert.ToInt32(isUse).ToString();
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 查系统操作提示声音功能状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetAlarmSoundState()
        {
            // ORBEep is a separate setting from TBEEp even though both methods carry the same
            // summary text.
            const string cmd = "SYSTem:ORBEep?";
            return InnerGetOpenCloseState(cmd);
        }
        /// <summary>
        /// 设置系统操作提示声音功能状态
        /// </summary>
        /// <param name="isUse"></param>
        public iResponse SetAlarmSoundState(OpenCloseState isUse)
        {
            // Same integer encoding as the other beep setters.
            string cmd = "SYSTem:ORBEep " + Convert.ToInt32(isUse).ToString();
            return OnExecuteCheckError(cmd);

        }
        /// <summary>
        /// 查系统操作提示声音功能状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetStableSoundState()
        {
            // STBEep, read through the shared OpenCloseState helper like the other sound states.
            const string cmd = "SYSTem:STBEep?";
            return InnerGetOpenCloseState(cmd);
        }
        /// <summary>
        /// 设置系统操作提示声音功能状态
        /// </summary>
        /// <param name="isUse"></param>
        public iResponse SetStableSoundState(OpenCloseState isUse)
        {
            string cmd = "SYSTem:STBEep " + Convert.ToInt32(isUse).ToString();
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        ///  获得系统音量
        /// </summary>
        /// <returns>默认值为 1，参数值可从0调节到 1，0 表示无声，其它使用百分比来调节声音的大小。 </returns>
        public iResponse<string> GetSoundValue()
        {
            // Returned as raw text, so a volume such as 0.5 comes back unparsed and the caller
            // converts it if a number is needed.
            const string cmd = "SYSTem:VOLume?";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置系统音量
        /// </summary>
        /// <returns>默认值为 1，参数值可从0调节到 1，0 表示无声，其它使用百分比来调节声音的大小。 </returns>
        public iResponse SetSoundValue(double soundValue)
        {
            // The value is formatted with the invariant culture, so the decimal separator is always
            // a point and never looks like a second argument to the parser.
            string cmd = "SYSTem:VOLume " + soundValue.ToString(CultureInfo.InvariantCulture);
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 查系统操作提示声音功能状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetSnapshotState()
        {
            // SHBEep state, read through the same OpenCloseState helper as the other sound
            // settings.
            const string cmd = "SYSTem:SHBEep?";
            return InnerGetOpenCloseState(cmd);
        }
        /// <summary>
        /// 设置系统操作提示声音功能状态
        /// </summary>
        /// <param name="isOpen"></param>
        public iResponse SetSnapshotState(OpenCloseState isOpen)
        {
            // The enum's underlying integer is sent, as for the other beep setters.
            string cmd = "SYSTem:SHBEep " + Convert.ToInt32(isOpen).ToString();
            return OnExecuteCheckError(cmd);

        }
        #endregion
        #region 语言设置
        /// <summary>
        /// 查询当前 OSP 显示语言
        /// </summary>
        /// <returns>
        /// 当前系统语言（缩写，en-US 为英文，zh-CN为简体中文）
        /// </returns>
        public iResponse<string> GetLanguage()
        {
            // The reply is returned as text, a culture code such as en-US.
            const string cmd = "SYSTem:LANGuage?";
            return InnerGetString(cmd);
        }

        /// <summary>
        /// 设置 OSP 显示语言 
        /// </summary>
        /// <param name="language"></param>
        /// <param name="restart">1：直接重启 OSP 并更改语言 </param>
        /// <returns></returns>
        public iResponse SetLanguage(string language, bool restart)
        {
            // The language code is inserted unquoted and restart becomes 1 or 0, so ("zh-CN",
            // true) sends "SYSTem:LANGuage zh-CN,1".
            string cmd = string.Format("SYSTem:LANGuage {0},{1}", language, restart ? 1 : 0);
            return InnerGetString(cmd);

        }
        /// <summary>
        /// 查询 OSP 可选的显示语言
        /// </summary>
        /// <returns>
        /// 当前系统语言（缩写，en-US 为英文，zh-CN为简体中文）
        /// 当前的字符串为"en-US,zh-CN"
        /// </returns>
        public iResponse<string> GetLanguageList()
        {
            // The reply is one comma-separated string of culture codes; splitting it is left to
            // the caller.
            const string cmd = "SYSTem:LANGuage:CONFig?";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置 OSP 可选的显示语言
        /// </summary>
        /// <returns></returns>
        public iResponse SetLanguageList()
        {
            // The whole list is one quoted argument with commas inside: nine culture codes in a
            // fixed order, with no parameter to change them.
            const string cmd = "SYSTem:LANGuage:CONFig \"en-US,zh-CN,de-DE,fr-FR,es-ES,pt-PT,it-IT,ja-JP,ru-RU\"";
            return OnExecuteCheckError(cmd);
        }
        #endregion



        /// <summary>
        /// 获得WiFi开关状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetWifiState()
        {
            // WLAN on/off state decoded by the shared OpenCloseState helper; SetWifiState calls
            // this to confirm its change.
            const string cmd = "SYSTem:WLAN:STATe?";
            return InnerGetOpenCloseState(cmd);

        }
        /// <summary>
        /// 设置WiFi
        /// </summary>
        /// <param name="state">开关</param>
        public iResponse SetWifiState(OpenCloseState state)
        {
            // results stays empty; it only backs the failure responses built below.
            List<iResult> results = new List<iResult>();
            string opration = string.Empty;
            // Only Open and Close are mapped, to ON and OFF; any other enum value ends the call
            // with Fault4000 before anything is sent.
            if (state == OpenCloseState.Open)
                opration = "ON";
            else if (state == OpenCloseState.Close)
                opration = "OFF";
            else
            {
                return new iResponse(results, iErrorCode.Fault4000);
            }
            string cmd = "SYSTem:WLAN:STATe " + opration;
            // This set uses its own iPolicy instead of the default path most setters here take.
            iResponse respStates = OnExecuteCheckError(new iPolicy(3000, 100, 1, Policy.Eof), cmd);
            // The state is read back after the set; if it differs from the request, Fault5000 is
            // returned and respStates is dropped, otherwise the set response is returned
            // unchanged.
            iResponse<OpenCloseState> respResult = GetWifiState();
            if (!(respResult.Result == state))
                return new iResponse(results, iErrorCode.Fault5000);
            return respStates;
        }

        /// <summary>
        /// 设置设备IP地址
        /// </summary>
        /// <param name="IPaddress"></param>
        public iResponse SetWifiIPAddress(string IPaddress)
        {
            // The address text is inserted as given, without quotes.
            string cmd = string.Format("SYSTem:WLAN:ADDRess {0}", IPaddress);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获得设备IP地址
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetWifiIPAddress()
        {
            const string cmd = "SYSTem:WLAN:ADDRess?";
            return InnerGetString(cmd);
        }

        /// <summary>
        /// 设置设备子网掩码
        /// </summary>
        /// <param name="IPaddress"></param>
        public iResponse SetWifiMask(string IPaddress)
        {
            // The mask travels in the same unquoted form as the address, despite the parameter
            // name.
            string cmd = string.Format("SYSTem:WLAN:MASK {0}", IPaddress);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获得设备子网掩码
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetWifiMask()
        {
            const string cmd = "SYSTem:WLAN:MASK?";
            return InnerGetString(cmd);
        }

        /// <summary>
        /// 设置网关地址
        /// </summary>
        /// <param name="IPaddress"></param>
        public iResponse SetWifiGateway(string IPaddress)
        {
            // Gateway is sent unquoted like the other WLAN address values.
            string cmd = string.Format("SYSTem:WLAN:GATeway {0}", IPaddress);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获得网关地址
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetWifiGateway()
        {
            const string cmd = "SYSTem:WLAN:GATeway?";
            return InnerGetString(cmd);
        }

        /// <summary>
        /// 获得物理地址
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetWiFiAddress()
        {
            // The MAC query reply is returned as plain text.
            const string cmd = "SYSTem:WLAN:MAC?";
            return InnerGetString(cmd);
        }

        /// <summary>
        /// 设置DHCP为开关状态
        /// </summary>
        /// <param name="switchState"></param>
        public iResponse SetWifiDhcp(OpenCloseState switchState)
        {
            // The state is sent as its raw enum integer.
            string cmd = string.Format("SYSTem:WLAN:DHCP {0}", (int)switchState);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取设备DHCP开启状态
        /// </summary>
        /// <returns> mOpen or mDisOpen </returns>
        public iResponse<OpenCloseState> GetWifiDhcp()
        {
            // Read through InnerGetOpenCloseState, while SetWifiDhcp writes the raw enum integer.
            const string cmd = "SYSTem:WLAN:DHCP?";
            return InnerGetOpenCloseState(cmd);
        }

        /// <summary>
        /// 获得WIFI热点名称
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetWifiSSID()
        {
            const string cmd = "SYSTem:WLAN:SSID?";
            return InnerGetString(cmd);
        }

        /// <summary>
        /// 连接WIFI热点
        /// </summary>
        /// <returns></returns>
        public iResponse ConnectWifiToHotspot(string ssid, string encryptionMode,
            string password)
        {
            // Each of the three values is wrapped in double quotes, so an SSID containing spaces
            // or commas stays a single argument.
            string cmd = string.Format("SYSTem:WLAN:CONNect \"{0}\",\"{1}\",\"{2}\"",
                ssid, encryptionMode, password);
            // The connect command gets its own iPolicy; how the connection ended is read
            // afterwards through GetConnectWifiState.
            return OnExecuteCheckError(new iPolicy(5000, 100, 1, Policy.Eof), cmd);

        }
        /// <summary>
        /// 获取设备连接WiFi状态
        /// </summary>
        /// <returns>
        /// 成功：success；
        /// 没有匹配可用的网络：no_available_network；
        /// 网络密码错误：The_network_password_is_incorrect；
        /// 没有使用搜索热点的功能：not_search_hotspots；
        /// 热点没有提供DHCP服务：no_DHCP_service；
        /// 其它指令未知的错误：ERRCON；
        /// 等待：wait
        /// 连接超时：overtime
        /// </returns>
        public iResponse<string> GetConnectWifiState()
        {
            const string cmd = "SYSTem:WLAN:CONNect?";
            // The status words listed in the summary come back as text and are not mapped to an
            // enum here.
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 断开WiFi网络连接。
        /// </summary>
        public iResponse DisconnectWifiConnection()
        {
            const string cmd = "SYSTem:WLAN:DISConnect";
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 读取WiFi信号强度（dBm）。
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetWifiDBM()
        {
            const string cmd = "SYSTem:WLAN:DBM?";
            // int.Parse reads only the first reply field, so "-62" yields -62 while a decimal such
            // as "-62.5" makes the parse throw.
            return OnExecute(p => int.Parse(p[0]), cmd);
        }

        #region 网线
        /// <summary>
        /// 获取开启关闭静态等互联网首选协议
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetDHCPState()
        {
            // Ethernet DHCP uses the ETHernet keyword, separate from the WLAN DHCP setting.
            const string cmd = "SYSTem:ETHernet:DHCP?";
            return InnerGetOpenCloseState(cmd);
        }

        /// <summary>
        /// 设置协议开关
        /// </summary>
        /// <param name="switchState"></param>
        /// <returns></returns>
        public iResponse SetDHCPState(OpenCloseState switchState)
        {
            // state defaults to "0", so every value other than Open, not only Close, sends 0;
            // SetWifiDhcp instead sends the raw enum integer.
            string state = "0";
            if (switchState == OpenCloseState.Open)
                state = "1";
            string cmd = string.Format("SYSTem:ETHernet:DHCP {0}", state);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 设置设备IP地址
        /// </summary>
        /// <param name="ipaddress"></param>
        public iResponse SetStaticETHemetIPAddress(string ipaddress)
        {

            // The address is inserted unquoted, as in the WLAN setters.
            string cmd = string.Format("SYSTem:ETHernet:ADDRess {0}", ipaddress);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获得设备IP地址
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetStaticETHemetIPAddress()
        {
            // Returned as text; no address parsing is done here.
            const string cmd = "SYSTem:ETHernet:ADDRess?";
            return InnerGetString(cmd);
        }

        /// <summary>
        /// 获得设备子网掩码
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetETHemetMASK()
        {
            const string cmd = "SYSTem:ETHernet:MASK?";
            return InnerGetString(cmd);
        }

        /// <summary>
        /// 设置设备子网掩码
        /// </summary>
        /// <param name="mask"></param>
        public iResponse SetStaticEFHemetMASK(string mask)
        {
            // The mask is sent unquoted, like the address and gateway.
            string cmd = string.Format("SYSTem:ETHernet:MASK {0}", mask);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 获得网关地址
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetEFHemetGateway()
        {
            const string cmd = "SYSTem:ETHernet:GATeway?";
            return InnerGetString(cmd);
        }

        /// <summary>
        ///设置网关地址
        /// </summary>
        /// <param name="gateway"></param>
        /// <returns></returns>
        public iResponse<string> SetStaticEFHemetGateway(string gateway)
        {
            // The gateway text is inserted as given, and the reply is returned as a string.
            string cmd = string.Format("SYSTem:ETHernet:GATeway {0}", gateway);
            return InnerGetString(cmd);
        }

        /// <summary>
        /// 获取物理地址
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetEFHemetPhySicalAddress()
        {
            // The physical address comes back as plain text.
            const string cmd = "SYSTem:ETHernet:PHYSicaladdress?";
            return InnerGetString(cmd);
        }
        #endregion

        #region 蓝牙功能
        /// <summary>
        /// 设置打开或关闭蓝牙
        /// </summary>
        /// <param name="state">开关</param>
        /// <returns></returns>
        public iResponse SetBlueToothState(OpenCloseState state)
        {
            // Mirrors SetWifiState but sends 1 or 0 instead of ON or OFF and takes the default
            // execution path with no custom iPolicy.
            List<iResult> results = new List<iResult>();
            string opration = string.Empty;
            if (state == OpenCloseState.Open)
                opration = "1";
            else if (state == OpenCloseState.Close)
                opration = "0";
            else
            {
                return new iResponse(results, iErrorCode.Fault4000);
            }
            string cmd = "SYSTem:BLUEtooth:STATe " + opration;
            iResponse respStates = OnExecuteCheckError(cmd);
            // The read-back through GetBlueToothState decides between Fault5000 and the set
            // response.
            iResponse<OpenCloseState> respResult = GetBlueToothState();
            if (!(respResult.Result == state))
                return new iResponse(results, iErrorCode.Fault5000);
            return respStates;
        }

        /// <summary>
        /// 获取当前蓝牙的打开关闭状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetBlueToothState()
        {
            const string cmd = "SYSTem:BLUEtooth:STATe?";
            // Decoded by the same OpenCloseState helper used for the WLAN and sound states.
            iResponse<OpenCloseState> state = InnerGetOpenCloseState(cmd);
            if (state.Result == OpenCloseState.Open)
                state.Result = OpenCloseState.Open;
            else if (state.Result == OpenCloseState.Close)
                state.Result = OpenCloseState.Close;
            return state;
        }

        /// <summary>
        /// 得到蓝牙名称
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetBlueToothName()
        {
            const string cmd = "SYSTem:BLUEtooth:NAMe?";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置蓝牙名称
        /// </summary>
        /// <returns></returns>
        public iResponse SetBlueToothName(string name)
        {
            // The name is inserted without quotes, so it is sent exactly as supplied.
            string cmd = string.Format("SYSTem:BLUEtooth:NAMe {0}", name);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 开始搜索蓝牙
        /// </summary>
        /// <returns></returns>
        public iResponse SetBlueToothSearch()
        {
            // Argument 0 on the SEARch keyword starts a search; GetBlueToothSearch sends argument
            // 1 on the same keyword to fetch what was found.
            const string cmd = "SYSTem:BLUEtooth:SEARch 0";
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 得到搜索蓝牙的结果
        /// </summary>
        /// <returns>搜索到的蓝牙名称及对应地址。</returns>
        public iResponse<Dictionary<string, string>> GetBlueToothSearch()
        {
            const string cmd = "SYSTem:BLUEtooth:SEARch 1";
            // analyseBlueToothSearch turns the reply into a dictionary that the summary describes
            // as device names mapped to addresses.
            return OnExecute(analyseBlueToothSearch, cmd);
        }
        #endregion

        #region 屏幕亮度

        /// <summary>
        /// 设置屏幕亮度。
        /// </summary>
        /// <param name="type"> 类型 </param>
        /// <param name="level"> 屏幕亮度：40 － 100 </param>
        public iResponse SetBrightness(BrightnessType type, string level)
        {
            // BrightnessType contributes its member name through ToString, and level is passed
            // through as the text the caller supplied.
            string cmd = string.Format("SYSTem:BRIGhtness {0},{1}", type.ToString(), level);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 获取屏幕亮度。DData/ DATA2 屏幕亮度：40 － 100
        /// </summary>
        /// <param name="type"> 类型 </param>
        public iResponse<string> GetBrightness(BrightnessType type)
        {
            string cmd = string.Format("SYSTem:BRIGhtness? {0}", type.ToString());
            // The same BrightnessType name selects which brightness is read; the value is returned
            // as text.
            return InnerGetString(cmd);
        }

        /// <summary>
        /// 设置背光时间
        /// </summary>
        /// <param name="level"> 取消息数输入框中的缩放范围： 1 （15 s）到5（ 位置）</param>
        public iResponse SetBackLightTime(int level)
        {
            // level is a step index, not a duration; BLOFf, ASLeep and POTime under SYSTem:BATTery
            // each take one integer, inserted as given.
            string cmd = string.Format("SYSTem:BATTery:BLOFf {0}",  level);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 设置睡眠时间
        /// </summary>
        /// <param name="level"> 取消息数输入框中的缩放范围： 1 （15 s）到4（NEVer 时间）</param>
        public iResponse SetSleepTime(int level)
        {
            // Same single-integer form as SetBackLightTime, for the ASLeep keyword.
            string cmd = string.Format("SYSTem:BATTery:ASLeep {0}", level);
            return OnExecuteCheckError(cmd);
        }
        
        /// <summary>
        /// 设置设备关机时间
        /// </summary>
        /// <param name="level"> 取消息数输入框中的缩放范围： 1 （15 s）到 5（ Never 时间）</param>
        public iResponse SetCloseDeviceTime(int level)
        {
            // Same single-integer form, for the POTime keyword.
            string cmd = string.Format("SYSTem:BATTery:POTime {0}", level);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 查询系统是否连接市电（在线/离线）
        /// </summary>
        /// <returns></returns>
        public iResponse<OnOFFLineState> GeBatteryOnLine()
        {
            const string cmd = "SYSTem:BATTery:STATus?";
            // The same STATus? query is used by GeBatteryState below; this method decodes it as an
            // OnOFFLineState.
            return InnerGetOnOFFLineState(cmd);
        }

        /// <summary>
        /// 查询系统是否为市电
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GeBatteryState()
        {
            const string cmd = "SYSTem:BATTery:STATus?";
            // Same query as GeBatteryOnLine, decoded as an OpenCloseState instead.
            return InnerGetOpenCloseState(cmd);
        }

        /// <summary>
        /// 获得电池电量
        /// </summary>
        public iResponse<string> GetBatteryValue()
        {
            const string cmd = "SYSTem:BATTery:CAPacity?";
            // The capacity reply is returned as text, not as a number.
            return InnerGetString(cmd);

        }

        #endregion

        #region 调试时使用
        /// <summary>
        /// 设备重启
        /// </summary>
        public iResponse SetReboot()
        {
            List<iResult> results = new List<iResult>();
            // Sent through ExetuteNonQuery like QueryAndDel, with its single result wrapped
            // manually.
            iResult resul = ExetuteNonQuery("DIAGnostic:SYSTem:REBoot");
            results.Add(resul);
            return new iResponse(results);
        }
        /// <summary>
        /// 获得最近一次的按键信息
        /// </summary>
        /// <returns></returns>
        public iResponse<KeyEnum> GetLastKey()
        {
            const string cmd = "DIAGnostic:TEST:LKEY?";
            // analyseLastKey maps the reply to a KeyEnum value.
            return OnExecute(analyseLastKey,cmd);
        }
        /// <summary>
        /// 清除按键信息
        /// </summary>
        public iResponse ClearKey()
        {
            const string cmd = "DIAGnostic:TEST:CKEY";
            return OnExecuteCheckError(cmd);
        }

        #endregion
        #region USB 相关

        /// <summary>
        /// 查询系统连接的USB设备的地址。
        /// </summary>
        /// <returns></returns>
        public iResponse<List<string>> GetUSB_Location()
        {
            // analySeUSB_Location turns the VPID? reply into a list of strings.
            const string cmd = "DIAGnostic:SYSTem:VPID?";
            return OnExecute(analySeUSB_Location, cmd);
        }
        /// <summary>
        /// 读文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public iResponse<string> ReadDatatoUSB(string fileName)
        {
            // The file name is appended to the \Hard Disk\ root inside one quoted path, so
            // "log.txt" gives MMEMory:DATA? "\Hard Disk\log.txt".
            string cmd = string.Format("MMEMory:DATA? \"\\Hard Disk\\{0}\"", fileName);
            return InnerGetString(cmd);

        }
        /// <summary>
        /// 写入文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileData"> USB驱动器中文件的数据内容 (ASCII 字符串数据)</param>
        /// <param name="type">追加传APPend，覆盖传TRUNcate，</param>
        public iResponse AddDatatoUSB(string fileName, string fileData, FileWriteType type)
        {
            string cmd = "";
            // Any FileWriteType other than APPend falls through to TRUNcate and overwrites the
            // file. fileData is quoted, so a comma in it stays within one argument.
            if (type == FileWriteType.APPend)
                cmd = string.Format("MMEMory:DATA  \"\\Hard Disk\\{0}\",\"{1}\",APPend", fileName, fileData);
            else
                cmd = string.Format("MMEMory:DATA  \"\\Hard Disk\\{0}\",\"{1}\",TRUNcate", fileName, fileData);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 读文件到内存卡
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public iResponse<string> DataReadtoStorageCard(string fileName)
        {
            // Same read as ReadDatatoUSB, but under the \Storage_Card\ root.
            string cmd = string.Format("MMEMory:DATA? \"\\Storage_Card\\{0}\"", fileName);
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 写文件到内存卡
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileData"> USB驱动器中文件的数据内容 (ASCII 字符串数据)</param>
        /// <param name="type">追加传APPend，覆盖传TRUNcate，</param>
        public iResponse DataAddtoStorageCard(string fileName, string fileData, FileWriteType type)
        {
            string cmd = "";
            // Same APPend or TRUNcate choice as AddDatatoUSB, under the \Storage_Card\ root.
            if (type == FileWriteType.APPend)
                cmd = string.Format("MMEMory:DATA  \"\\Storage_Card\\{0}\",\"{1}\",APPend", fileName, fileData);
            else
                cmd = string.Format("MMEMory:DATA  \"\\Storage_Card\\{0}\",\"{1}\",TRUNcate", fileName, fileData);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 检查内存卡状态
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> StorageCardState()
        {
            const string cmd = "MMEMory:EXISt:DIREctory? \"\\Storage_Card\"";
            // bool.Parse accepts only "True" or "False" in any letter case, with surrounding
            // whitespace; a reply such as 1 or 0 would make it throw.
            return OnExecute(p => bool.Parse(p[0]), cmd);
        }
        /// <summary>
        /// 检查U盘状态
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> USBdriveState()
        {
            const string cmd = "MMEMory:EXISt:DIREctory? \"\\Hard Disk\"";
            // The same directory probe as StorageCardState, applied to the \Hard Disk root.
            return OnExecute(p => bool.Parse(p[0]), cmd);
        }
        /// <summary>
        /// 查询内存卡及U盘的大小
        /// </summary>
        /// <returns>第一个是总大小，第二个是可用大小，byte</returns>
        public iResponse<long[]> MemorySize()
        {
            const string cmd = "MMEMory:FREE:ALL?";
            // At least two reply fields are needed: p[0] is the total size and p[1] the free size
            // in bytes, parsed as long so sizes beyond the int range fit.
            return OnExecute(p =>
                             new long[] {long.Parse(p[0]), long.Parse(p[1])}, cmd);
        }
        /// <summary>
        /// 查询磁盘大小
        /// </summary>
        /// <param name="diskName">磁盘名称</param>
        /// <returns>第一个是总大小，第二个是可用大小，byte</returns>
        public iResponse<long[]> DiskSize(string diskName)
        {
            // The disk name is quoted and the reply is read into the same two-element total and
            // free array as MemorySize.
            string cmd = string.Format("MMEMory:DISK:FREE? \"{0}\"", diskName);
            return OnExecute(p =>
                             new long[] {long.Parse(p[0]), long.Parse(p[1])}, cmd);
        }
        /// <summary>
        /// 查询文件目录内容。 默认为\\Hard Disk\
        /// </summary>
        /// <returns></returns>
        public iResponse<FileInfo> MemoryCatalog(string directotyName)
        {
            string cmd = string.Format("MMEMory:CATalog?");
            // A null or empty name leaves the bare query, so the device lists its default
            // directory; any other name is quoted and appended.
            if (!string.IsNullOrEmpty(directotyName))
            {
                cmd = string.Format("MMEMory:CATalog? \"{0}\"", directotyName);
            }
            // analyseCatalog decodes the listing into a FileInfo object.
            return OnExecute(analyseCatalog, cmd);
        }

        /// <summary>
        ///  判断文件是否存在
        /// </summary>
        /// <param name="filename"> 文件夹\\名字</param>
        /// <returns></returns>
        public iResponse<bool> QueryfileExists(string filename)
        {
            // The name is quoted as given, so it must already include its directory.
            string cmd = string.Format("MMEMory:EXISt:FILE? \"{0}\"", filename);
            return OnExecute(p => bool.Parse(p[0]), cmd);
        }

        /// <summary>
        /// 判断目录是否存在
        /// </summary>
        /// <param name="directoryName"> 带目录名字 </param>
        /// <returns></returns>
        public iResponse<bool> QueryDirectoryExists(string directoryName)
        {
            string cmd = string.Format("MMEMory:EXISt:DIREctory? \"{0}\"", directoryName);
            return OnExecute(p => bool.Parse(p[0]), cmd);
        }

        /// <summary>
        /// 写数据到文件
        /// </summary>
        /// <param name="filename">带目录名文件名 </param>
        /// <param name="data">写入数据</param>
        /// <param name="type">追加或覆盖</param>
        /// <returns></returns>
        public iResponse<bool> WriteDataToFile(string filename, string data, FileWriteType type)
        {
            // No root is prefixed, the write type is sent as its enum name, and the reply is
            // parsed as a bool rather than going through OnExecuteCheckError.
            string cmd = string.Format("MMEMory:DATA \"{0}\",\"{1}\",{2}", filename, data, type.ToString());
            return OnExecute(p => bool.Parse(p[0]), cmd);
        }

        /// <summary>
        /// 读取文件数据
        /// </summary>
        /// <param name="fileName">带目录名字 </param>
        /// <returns></returns>
        public iResponse<string> GetFileData(string fileName)
        {
            // The name is used as the full quoted path, with no root prefix added.
            string cmd = string.Format("MMEMory:DATA? \"{0}\"", fileName);
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 解压文件到指定的目录, 添加文件大小的判断
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="path"></param>
        /// <param name="password"></param>
        /// <param name="filesize">单位 M</param>
        public iResponse UnzipfileSpecifiedDirectory(string filename, string path, string password, int filesize)
        {
            // File name, target path and password are each quoted.
            string cmd = string.Format("MMEMory:UNPAck \"{0}\",\"{1}\",\"{2}\"", filename, path, password);
            // filesize 4 gives 4 * 15 * 1000 = 60000, passed as the first iPolicy argument; 0
            // gives 0, and values above 143165 exceed the int range.
            int waitTime = filesize * 15 * 1000;
            return OnExecuteCheckError(new iPolicy(waitTime, 200, 3), cmd);
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="fileName"></param>
        public iResponse Delfile(string fileName)
        {
            string cmd = string.Format("MMEMory:DELete \"{0}\"", fileName);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 删除目录（如果不为空，则必须先删除目录下的所有内容，暂时不采用）
        /// </summary>
        /// <param name="path"></param>
        /// <param name="isDelfile">是否删除目录下的文件，如果不为空，如果值为FALSE，则操作将失败。
        /// 如果有参数并为TRUE，则所有文件和子目录将被删除。（如果仪器上此参数不为True
        /// 且指定此参数，则会导致错误。）</param>
        public iResponse<string> Deldirectorye(string path, bool? isDelfile)
        {
            string cmd = string.Format("MMEMory:DELete:DIRectory \"{0}\"", path);
            // A null flag omits the second argument; (path "A", true) sends
            // MMEMory:DELete:DIRectory "A",True, because bool.ToString yields True or False.
            if (isDelfile != null)
            {
                cmd = cmd + "," + isDelfile.Value.ToString();
            }
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 保存数据到文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="data"></param>
        public iResponse WriteDataInConfiguration(string fileName, string data)
        {
            // File name and data are each quoted; GetDataInConfiguration reads from the same file
            // by key.
            string cmd = string.Format("MMEMory:VALue \"{0}\",\"{1}\"", fileName, data);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 读取存储的数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public iResponse<string> GetDataInConfiguration(string fileName, string key)
        {
            // Two quoted arguments, the file then the key, select the stored value, which is
            // returned as text.
            string cmd = string.Format("MMEMory:VALue?  \"{0}\",\"{1}\"", fileName, key);
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 保存覆盖写入文件
        /// </summary>
        /// <param name="fileName">带目录名字文件</param>
        /// <param name="data">写入数据</param>
        /// <param name="crc"> ZIP格式文件的CRC编码，其他格式文件不写入</param>
        public iResponse WriteFile(string fileName, string data, string crc)
        {
            // Only the file name is quoted; data and crc are inserted as given, and an empty crc
            // leaves a trailing comma.
            string cmd = string.Format("MMEMory:FILE \"{0}\",{1},{2}", fileName, data, crc);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 计算文件的校验码
        /// </summary>
        /// <param name="fileName">带目录名字文件</param>
        /// <param name="checkType">编码类型 CKSUm(CHECkSUM) 、 CRC 、 MD5</param>
        public iResponse<string> CalculationFileCheckCode(string fileName,  FileCheckType checkType)
        {
            // The checksum type is sent as its enum member name.
            string cmd = string.Format("MMEMory:CHECk? \"{0}\",{1}", fileName,  checkType.ToString());
            return InnerGetString(cmd);

        }
        #endregion
        /// <summary>
        /// 获得外置的USB的所有盘符。
        /// </summary>
        /// <returns></returns>
        public iResponse<string[]> GetUSBDirectory()
        {
            const string cmd = "MMEMory:USBDirectory?";
            // parseUSBDirectory splits the reply into an array of drive names.
            return OnExecute(parseUSBDirectory, cmd);
        }

        /// <summary>
        /// 设置CSV文件的换行符格式
        /// </summary>
        /// <param name="type">0:LF 1:CRLF</param>
        /// <returns></returns>
        public iResponse SetCSVFileFormat(int type)
        {
            // The integer is inserted as given; per the summary, 0 selects LF and 1 CRLF.
            string cmd = string.Format("DISPlay:CSVFormat {0}", type);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 设置系统界面配色模式
        /// </summary> 
        /// <param name="model">主题模式</param>
        /// <param name="restart">1：直接重启 OSP 并更改 theme </param>
        /// <returns></returns>
        public iResponse SetTheme(SystemThemeModel model, bool restart)
        {
            // string.Format renders model as its enum member name, and restart adds 1 or 0.
            string cmd = string.Format("DISPlay:THEMe {0},{1}", model, restart ? 1 : 0);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 查询某一数据类型文件的数量。
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public iResponse<int> GetDataCount(DataType type)
        {
            string cmd = string.Format("DATamanager:COUNt? {0}", type.ToString());
            // Only the first reply field is parsed, as the file count for that data type.
            return OnExecute(p => int.Parse(p[0]), cmd);
        }
        /// <summary>
        /// 功能： 查询某一数据类型文件的信息。
        /// </summary>
        /// <param name="type"></param>
        /// <param name="start">起始文件的序号，最小值为 1；默认从上级指令<type> 存放的第一个文件开始发送请求</param>
        /// <param name="count">限制查询的文件数量 </param>
        /// <returns> 隔离逗号和引号</returns>
        public iResponse<string> GetDataInfo(DataType type, int start = 0, int count = 0)
        {
            string cmd = string.Format("DATamanager:INFo? {0}", type.ToString());
            // Non-positive start or count values are omitted so the device uses its defaults. When
            // only count is given, start is sent as 0, the first file.
            if (start > 0)
            {
                cmd = cmd + "," + start.ToString();
            }
            else if (count > 0)
            {
                cmd = cmd + ",0";
            }
            // With type name T, (0, 5) sends "DATamanager:INFo? T,0,5", (3, 0) sends "…? T,3", (3,
            // 5) sends "…? T,3,5", and the defaults send no extra arguments.
            if (count > 0)
            {
                cmd = cmd + "," + count.ToString();
            }
            return InnerGetString(cmd);
        }
        
    }
}
