/*
 * Sends SCPI-style text commands to the device to read and change its system settings: keyboard
 * lock, beepers, WiFi and Ethernet addressing, a device registry, password switches, Bluetooth,
 * the module switch, the screen saver and other programs, trace logs, backlight, display decimals,
 * theme, temperature unit and the instrument task catalog. Most methods format one command string
 * and hand it to a helper. OnExecuteCheckError handles settings. InnerGetString, InnerGetInt32,
 * InnerGetOpenCloseState or OnExecute with a parsing lambda handle queries. A few methods chain
 * steps: RTCCheck writes the clock and reads it back, SetKeyboardState reads the lock state before
 * writing, and the DISPlay:HOME methods first ask IsSupportedCommand whether the command exists.
 * The DISPlay:HOME and screen saver methods gather each step's results into one list and return at
 * the first error. No fields are declared in this part.
 */
using Selbera.Comm.Commander;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition;
using System.Collections.Generic;
using System.Text;
using Selbera.Domain;
using System;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.DIFont.Data;

namespace Selbera.Comm.Devices
{
    public partial class PCBBase
        : SCPI_ECHO_BaseDevice,
              IResettable,
              IVersionStringReadable,
              ISerialNumberModifiable,
              IDevTypeModifiable,
              IKeyboardLockable,
              ISystemDateTimeModifiable
    {
        #region 系统

        /// <summary>
        /// Writes the given time to the device clock, reads it back, and compares the read-back
        /// value with the local clock, not with the argument. Success needs an absolute difference
        /// strictly above 0 and below 20 seconds. A read-back 3 seconds off gives 3 and succeeds,
        /// 25 seconds off gives Fault5000, and an exact difference of 0 also gives Fault5000.
        /// Fault5000 comes with an empty result list, so the contents of the set and get calls are
        /// not returned to the caller.
        /// </summary>
        public iResponse RTCCheck(DateTime time)
        {
            this.SetSystemDateTime(time);
            var resp = this.GetSystemDateTime();
            if (
                (Math.Abs((resp.Result - DateTime.Now).TotalSeconds) <
                 TimeSpan.FromSeconds(20).TotalSeconds)
                &&
                (Math.Abs((resp.Result - DateTime.Now).TotalSeconds) >
                 TimeSpan.FromSeconds(0).TotalSeconds))
            {
                return new iResponse();
            }
            else
            {
                return new iResponse(new List<iResult>(), iErrorCode.Fault5000);
            }
        }

        /// <summary>
        /// Reads the current lock state first. When the device already reports the requested state,
        /// it sends nothing and returns that query's response as is. A failed query and a state
        /// mismatch both fall through to sending SYSTem:KLOCk with 1 for Open or 0 for Close. Only
        /// the reply to that command is returned. Any other enum value returns Fault4000 without
        /// any device traffic.
        /// </summary>
        public iResponse SetKeyboardState(OpenCloseState state)
        {
            var rts = new List<iResult>();
            //1笔记本2打开，0笔记本1锁定
            iResponse resp;
            string arg = string.Empty;
            if (state == OpenCloseState.Open)
            {
                // IsKeyboardUnlocked succeeds when the state reads Open, so a success here means
                // the keyboard is already unlocked.
                resp = this.IsKeyboardUnlocked();
                if (resp.IsCorrect) return resp;
                arg = "1";
                rts.AddRange(resp.Content);
            }
            else if (state == OpenCloseState.Close)
            {
                // IsKeyboardLocked succeeds when the state reads Close, which means it is already
                // locked. This is the mirror of the Open branch.
                resp = this.IsKeyboardLocked();
                if (resp.IsCorrect) return resp;
                arg = "0";
                rts.AddRange(resp.Content);
            }
            else
            {
                return new iResponse(rts, iErrorCode.Fault4000);
            }

            var cmd = "SYSTem:KLOCk " + arg;
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// Goes through SetKeyboardState, so a keyboard that already reads locked gets no command.
        /// </summary>
        public iResponse LockKeyboard()
        {
            return this.SetKeyboardState(OpenCloseState.Close);
        }

        /// <summary>
        /// Goes through SetKeyboardState, so a keyboard that already reads unlocked gets no
        /// command.
        /// </summary>
        public iResponse UnlockKeyboard()
        {
            return this.SetKeyboardState(OpenCloseState.Open);
        }

        /// <summary>
        /// Reads SYSTem:KLOCk? and turns the reply into OpenCloseState through
        /// InnerGetOpenCloseState. IsKeyboardLocked and IsKeyboardUnlocked both build on this
        /// query, and SetKeyboardState uses them to skip writes that would change nothing.
        /// </summary>
        public iResponse<OpenCloseState> GetKeyboardState()
        {
            var cmdFrm = "SYSTem:KLOCk?";
            var resp = InnerGetOpenCloseState(cmdFrm);
            //1笔记本2打开，0笔记本1锁定
            if (resp.Result == OpenCloseState.Open)
                resp.Result = OpenCloseState.Open;
            else if (resp.Result == OpenCloseState.Close)
                resp.Result = OpenCloseState.Close;
            return resp;
        }

        /// <summary>
        /// Success means the keyboard reads Close (locked). It returns
        /// Fault3003 when the state differs. A failed query passes its own error code through.
        /// </summary>
        public iResponse IsKeyboardLocked()
        {
            // The Content of the state query is carried into the new response in all three
            // branches, so callers see the device exchange even when the state check or the query
            // itself fails.
            var resp = this.GetKeyboardState();
            if (resp.IsCorrect)
            {
                if (resp.Result == OpenCloseState.Close)
                    return new iResponse(resp.Content);
                else
                    return new iResponse(resp.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(resp.Content, resp.ErrorCode);
            }
        }

        /// <summary>
        /// Success means the keyboard reads Open (unlocked). It returns Fault3003 when the state differs, and
        /// otherwise passes the query error through.
        /// </summary>
        public iResponse IsKeyboardUnlocked()
        {
            // Same three outcomes as IsKeyboardLocked, with Open as the expected state and Close
            // leading to Fault3003.
            var resp = this.GetKeyboardState();
            if (resp.IsCorrect)
            {
                if (resp.Result == OpenCloseState.Open)
                    return new iResponse(resp.Content);
                else
                    return new iResponse(resp.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(resp.Content, resp.ErrorCode);
            }
        }

        /// <summary>
        /// 设置仪器按键提示音开关
        /// </summary>
        /// <param name="switchState">On：打开；Off：关闭。</param>
        /// <returns></returns>
        public iResponse SetPrompt(OpenCloseState switchState)
        {
            // Any state other than Open, not only Close, sends 0.
            var arg = "0";
            if (switchState == OpenCloseState.Open)
                arg = "1";
            var cmd = string.Format("SYSTem:BEEPer:ALARm {0}", arg);
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 设置仪器触屏提示音开关
        /// </summary>
        /// <param name="switchState">On：打开；Off：关闭。</param>
        /// <returns></returns>
        public iResponse SetKeyTone(OpenCloseState switchState)
        {
            // Same mapping as SetPrompt, Open gives 1 and anything else gives 0, but under the
            // TOUCh beeper node.
            var arg = "0";
            if (switchState == OpenCloseState.Open)
                arg = "1";
            var cmd = string.Format("SYSTem:BEEPer:TOUCh {0}", arg);
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 设置仪器越限提示音开关
        /// </summary>
        /// <param name="switchState">On：打开；Off：关闭。</param>
        /// <returns></returns>
        public iResponse SetOverRangeBeep(OpenCloseState switchState)
        {
            // Same 1 or 0 mapping under the OVERrange beeper node.
            var arg = "0";
            if (switchState == OpenCloseState.Open)
                arg = "1";
            var cmd = string.Format("SYSTem:BEEPer:OVERrange {0}", arg);
            return this.OnExecuteCheckError(cmd);
        }

        #endregion

        #region WIFI

        /// <summary>
        /// The MAC query's reply is returned as raw text with no parsing or formatting.
        /// </summary>
        public iResponse<string> GetWiFiAddress()
        {
            var cmdFrm = "SYSTem:COMMunicate:SOCKet:WLAN:MAC?";
            return InnerGetString(cmdFrm);
        }

        public iResponse SetWifiState(OpenCloseState switchState)
        {
            // Open sends 1. Every other state sends 0 and switches the WLAN interface off.
            var arg = "0";
            if (switchState == OpenCloseState.Open)
                arg = "1";
            var cmdFrm = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:STATe {0}", arg);
            return this.OnExecuteCheckError(cmdFrm);
        }

        /// <summary>
        /// The reply is converted by InnerGetOpenCloseState, the same converter used for the
        /// Ethernet DHCP query and the keyboard lock query.
        /// </summary>
        public iResponse<OpenCloseState> GetWifiState()
        {
            var cmdFrm = "SYSTem:COMMunicate:SOCKet:WLAN:STATe?";
            return InnerGetOpenCloseState(cmdFrm);
        }

        public iResponse SetWifiIPAddress(string IPaddress)
        {
            // The address text is placed after the header exactly as given, with no quoting or
            // format check in this method.
            var cmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:ADDRess {0}", IPaddress);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<string> GetWifiIPAddress()
        {
            // string.Format with no arguments returns the literal unchanged, so this is the plain
            // address query.
            var cmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:ADDRess?");
            return InnerGetString(cmd);
        }



        public iResponse SetWifiMask(string IPaddress)
        {
            // The parameter named IPaddress carries the subnet mask text, which is inserted
            // unchanged after the MASK header.
            var cmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:MASK {0}", IPaddress);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<string> GetWifiMask()
        {
            var cmdFrm = "SYSTem:COMMunicate:SOCKet:WLAN:MASK?";
            return InnerGetString(cmdFrm);
        }


        public iResponse SetWifiGateway(string IPaddress)
        {
            // The gateway text is inserted unchanged after the GATeway header.
            var cmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:GATeway {0}", IPaddress);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<string> GetWifiGateway()
        {
            var cmdFrm = "SYSTem:COMMunicate:SOCKet:WLAN:GATeway?";
            return InnerGetString(cmdFrm);
        }

        /// <summary>
        /// Open sends 1 and anything else sends 0. The command goes through InnerGetString, so the
        /// result is typed as a string reply, not the plain iResponse that the other WLAN setters
        /// return.
        /// </summary>
        public iResponse<string> SetWifiDhcp(OpenCloseState switchState)
        {
            var arg = "0";
            if (switchState == OpenCloseState.Open)
                arg = "1";
            var cmdFrm = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:DHCP:STATe {0}", arg);
            return InnerGetString(cmdFrm);
        }

        public iResponse<OpenCloseState> GetWifiDhcp()
        {
            // Unlike the Ethernet DHCP query, the WLAN one ends in :STATe?.
            var cmdFrm = "SYSTem:COMMunicate:SOCKet:WLAN:DHCP:STATe?";
            return InnerGetOpenCloseState(cmdFrm);
        }

        /// <summary>
        /// The name of the WiFi network, the SSID query's reply as it comes.
        /// </summary>
        public iResponse<string> GetWifiSSID()
        {
            var cmdFrm = "SYSTem:COMMunicate:SOCKet:WLAN:SSID?";
            return InnerGetString(cmdFrm);
        }

        public iResponse ConnectWifiToHotspot(string ssid, string encryptionMode, string password)
        {
            // Each argument is wrapped in double quotes and the three are joined by commas. For
            // example, ssid Lab, mode WPA2 and password x produce
            // SYSTem:COMMunicate:SOCKet:WLAN:CONNect "Lab","WPA2","x".
            var cmdFrm = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:CONNect \"{0}\",\"{1}\",\"{2}\"",
                                       ssid, encryptionMode, password);
            return this.OnExecuteCheckError(cmdFrm);
        }

        public iResponse<string> GetConnectWifiState()
        {
            // The connection status comes back as raw text. No state enum is built from it here.
            string CmdFrm = @"SYSTem:COMMunicate:SOCKet:WLAN:CONNect?";
            return InnerGetString(CmdFrm);
        }

        public iResponse DisconnectWifiConnection()
        {
            // Takes no arguments and disconnects whatever network is joined. Only the error check
            // is returned.
            var CmdFrm = @"SYSTem:COMMunicate:SOCKet:WLAN:DISConnect";
            return this.OnExecuteCheckError(CmdFrm);
        }

        public iResponse<int> GetWifiDBM()
        {
            var CmdFrm = @"SYSTem:COMMunicate:SOCKet:WLAN:DBM?";
            // The reply is read as a ChannelValue result and its ChannelInt32 is taken. The switch
            // queries in this part instead convert an Other-typed result.
            return this.OnExecute(r => r.Outputs.Launch(iResultType.ChannelValue, s => s.ChannelInt32),
                                  CmdFrm);
        }

        #endregion

        #region ETHemet

        public iResponse<string> GetEthernetAddress()
        {
            // The Ethernet hardware address is returned as raw text.
            var cmdFrm = "SYSTem:COMMunicate:SOCKet:ETHernet:PHYSicaladdress?";
            return InnerGetString(cmdFrm);
        }

        public iResponse<OpenCloseState> GetDHCPState()
        {
            var cmdFrm = "SYSTem:COMMunicate:SOCKet:ETHernet:DHCP?";
            // The Ethernet DHCP node has no :STATe suffix, unlike the WLAN DHCP query, and its
            // reply goes through InnerGetOpenCloseState.
            return InnerGetOpenCloseState(cmdFrm);
        }

        public iResponse SetDHCPState(OpenCloseState switchState)
        {
            // Open sends 1 and any other state sends 0.
            var arg = "0";
            if (switchState == OpenCloseState.Open)
                arg = "1";
            //根据PCB卡的协议文档修改设置DHCP状态命令
            var cmdFrm = string.Format("SYSTem:COMMunicate:SOCKet:ETHernet:DHCP {0}", arg);
            return this.OnExecuteCheckError(cmdFrm);
        }

        public iResponse<string> GetEthemetIPAddress()
        {
            // The current Ethernet address is returned as raw text.
            var CmdFrm = @"SYSTem:COMMunicate:SOCKet:ETHernet:ADDRess?";
            return InnerGetString(CmdFrm);
        }

        public iResponse SetStaticETHemetIPAddress(string ipaddress)
        {
            // The address text is sent unchanged after the ADDRess header and the reply is checked
            // for an error.
            var CmdFrm = string.Format(@"SYSTem:COMMunicate:SOCKet:ETHernet:ADDRess {0}",
                                       ipaddress);
            return this.OnExecuteCheckError(CmdFrm);
        }

        public iResponse<string> GetETHemetMASK()
        {
            // The Ethernet subnet mask is returned as raw text.
            var CmdFrm = @"SYSTem:COMMunicate:SOCKet:ETHernet:MASK?";
            return InnerGetString(CmdFrm);
        }

        public iResponse SetStaticEFHemetMASK(string mask)
        {
            // The mask text is inserted unchanged after the MASK header.
            var CmdFrm = string.Format(@"SYSTem:COMMunicate:SOCKet:ETHernet:MASK {0}",
                                       mask);
            return this.OnExecuteCheckError(CmdFrm);
        }

        public iResponse<string> GetEFHemetGateway()
        {
            var CmdFrm = @"SYSTem:COMMunicate:SOCKet:ETHernet:GATeway?";
            // The Ethernet gateway is returned as raw text.
            return InnerGetString(CmdFrm);
        }

        public iResponse<string> SetStaticEFHemetGateway(string gateway)
        {
            // The gateway text is inserted unchanged. Like SetWifiDhcp, the command goes through
            // InnerGetString and returns a string-typed response.
            var CmdFrm = string.Format(@"SYSTem:COMMunicate:SOCKet:ETHernet:GATeway {0}",
                                       gateway);
            return InnerGetString(CmdFrm);
        }

        #endregion
        #region 注册表

        /// <summary>
        /// 初始化注册表
        /// </summary>
        /// <returns></returns>
        public iResponse InitiateRegistry()
        {
            // Takes no arguments. The command is sent as is and only its error check is returned.
            const string cmdFrm = "SYSTem:REGistry:INITiate";
            return this.OnExecuteCheckError(cmdFrm);
        }

        /// <summary>
        /// 新增注册表
        /// </summary>
        /// <param name="path">注册表路径</param>
        /// <param name="keyName"></param>
        /// <param name="keyValue"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public iResponse SetKeyValuesRegistry(string path, string keyName, string keyValue,
                                              string type)
        {
            // A space separates DATA from the opening quote, and the type argument is sent
            // without quotes.
            var cmdFrm = string.Format("SYSTem:REGistry:DATA \"{0}\",\"{1}\",\"{2}\",{3}",
                                       path, keyName, keyValue, type);
            return this.OnExecuteCheckError(cmdFrm);
        }

        public iResponse<string> GetKeyValuesRegistry(string path, string keyName)
        {
            // Path and key name are each placed inside double quotes as given. For example, path A
            // and key B produce SYSTem:REGistry:DATA? "A","B", and the stored value comes back as
            // raw text.
            var cmdFrm = string.Format("SYSTem:REGistry:DATA? \"{0}\",\"{1}\"", path,
                                       keyName);
            return InnerGetString(cmdFrm);
        }

        public iResponse DelKeyValuesRegistry(string path, string keyName)
        {
            // A space separates DELete from the opening quote.
            var cmdFrm = string.Format("SYSTem:REGistry:DELete \"{0}\",\"{1}\"", path,
                                       keyName);
            return this.OnExecuteCheckError(cmdFrm);
        }

        public iResponse<string> SaveRegistry()
        {
            // All registry roots are saved, and the reply is returned as a string.
            const string cmdFrm =
                "SYSTem:REGistry:SAVE ALL";
            return InnerGetString(cmdFrm);
        }

        #endregion
        #region 密码校验设置

        public iResponse<OpenCloseState> GetTaskPasswodEnableState()
        {
            string cmd = "SYSTem:PASSword:ENABle:TASK?";
            // Convert.ToInt32 parses the reply text. A reply of 0 means Close and any other
            // integer means Open.
            return OnExecute(r => r.Outputs.Launch(iResultType.Other,
                                                   s => Convert.ToInt32(s) == 0
                                                            ? OpenCloseState.Close
                                                            : OpenCloseState.Open), cmd);
        }

        public iResponse SetTakePasswodEnableState(OpenCloseState state)
        {
            string cmd;
            // The enum's own numeric value is sent, so the value on the wire depends on how
            // OpenCloseState numbers its members. Any state other than Open sends Close's number.
            if (state == OpenCloseState.Open)
                cmd = string.Format("SYSTem:PASSword:ENABle:TASK {0}", (int)OpenCloseState.Open);
            else
                cmd = string.Format("SYSTem:PASSword:ENABle:TASK {0}", (int)OpenCloseState.Close);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<OpenCloseState> GetSensorPasswodEnableState()
        {
            string cmd = "SYSTem:PASSword:ENABle:SENSor?";
            // Same conversion as the task query: 0 is Close and any other integer is Open.
            return OnExecute(r => r.Outputs.Launch(iResultType.Other,
                                                   s => Convert.ToInt32(s) == 0
                                                            ? OpenCloseState.Close
                                                            : OpenCloseState.Open), cmd);
        }

        public iResponse SetSensorPasswodEnableState(OpenCloseState state)
        {
            string cmd;
            // As with the task password switch, the numeric value of Open or of Close is sent.
            // Every non-Open state counts as Close.
            if (state == OpenCloseState.Open)
                cmd = string.Format("SYSTem:PASSword:ENABle:SENSor {0}",
                                    (int)OpenCloseState.Open);
            else
                cmd = string.Format("SYSTem:PASSword:ENABle:SENSor {0}",
                                    (int)OpenCloseState.Close);
            return this.OnExecuteCheckError(cmd);
        }

        #endregion
        #region 蓝牙

        /// <summary>
        /// 获取系统蓝牙是否打开
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetBluetoothState()
        {
            var CmdFrm = @"SYSTem:COMMunicate:BLUEtooth:STATe?";
            // The reply is parsed as an integer. Zero maps to Close and any other number to Open.
            return OnExecute(r => r.Outputs.Launch(iResultType.Other,
                                                   s => Convert.ToInt32(s) == 0
                                                            ? OpenCloseState.Close
                                                            : OpenCloseState.Open),
                             CmdFrm);
        }

        /// <summary>
        /// 设置系统蓝牙是否打开
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetBluetoothState(OpenCloseState state)
        {
            string cmd;
            // Sends the numeric value of Open, or of Close for any other state, the same way as
            // the password switches.
            if (state == OpenCloseState.Open)
                cmd = string.Format("SYSTem:COMMunicate:BLUEtooth:STATe {0}",
                                    (int)OpenCloseState.Open);
            else
                cmd = string.Format("SYSTem:COMMunicate:BLUEtooth:STATe {0}",
                                    (int)OpenCloseState.Close);
            return OnExecuteCheckError(cmd);
        }

        #endregion
        #region 设备开关

        /// <summary>
        /// 设置ATC Simulation Suite特定模块的关闭/开启状态
        /// </summary>
        /// <param name="switchState">On：打开；Off：关闭。</param>
        /// <returns></returns>
        public iResponse SetDeviceSwitchState(OpenCloseState switchState)
        {
            // Open sends 1 and any other state sends 0 to SYSTem:STATe.
            string arg = "0";
            if (switchState == OpenCloseState.Open)
                arg = "1";
            string cmd = "SYSTem:STATe " + arg;
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取ATC Simulation Suite特定模块的关闭/开启状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetDeviceSwitchState()
        {
            string cmd = "SYSTem:STATe?";
            // A reply of 0 reads as Close and any other integer reads as Open.
            return OnExecute(
                r =>
                    r.Outputs.Launch(iResultType.Other,
                                     s =>
                                     Convert.ToInt32(s) == 0
                                         ? OpenCloseState.Close
                                         : OpenCloseState.Open), cmd);
        }

        #endregion
        #region 屏幕保护

        /// <summary>
        /// 获取屏幕保护时间
        /// </summary>
        /// <returns></returns>
        public iResponse<ScreenSaverTime> GetScreenSaverTime()
        {
            var CmdFrm = @"SYSTem:SCReensaver?";
            // The integer reply is cast straight to ScreenSaverTime. In C# such a cast succeeds
            // even for a number that matches no named member.
            return OnExecute(r => r.Outputs.Launch(iResultType.Other,
                                                   s => (ScreenSaverTime)Convert.ToInt32(s)),
                             CmdFrm);
        }

        /// <summary>
        /// 设置屏幕保护时间
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public iResponse SetScreenSaverTime(ScreenSaverTime t)
        {
            // Unlike the other setters here, this calls ExetuteNonQuery with the enum's numeric
            // value appended. It wraps the single result returned into a new response built
            // without an explicit error code.
            var rts = new List<iResult>();
            var rte = this.ExetuteNonQuery("SYSTem:SCReensaver " + (int)t);
            rts.Add(rte);
            return new iResponse(rts);
        }

        #endregion
        #region 音量

        /// <summary>
        /// 设置音量 
        /// </summary>
        /// <param name="value">音量值</param>
        /// <returns></returns>
        public iResponse SetVolumeValue(int value)
        {
            // The integer is sent as decimal text with no range check in this method.
            var CmdFrm = string.Format(@"SYSTem:VOLume {0}", value);
            return OnExecuteCheckError(CmdFrm);
        }

        /// <summary>
        /// 获取音量
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetVolumeValue()
        {
            var CmdFrm = @"SYSTem:VOLume?";
            // The volume reply is parsed as a 32-bit integer by InnerGetInt32.
            return InnerGetInt32(CmdFrm);
        }


        #endregion

        #region

        public iResponse RunProgram(string progname, string parameters)
        {
            // Both arguments are quoted and joined by a comma. Empty parameters still send an
            // empty pair of quotes, for example PROGram:RUN "p","".
            var CmdFrm = string.Format("PROGram:RUN \"{0}\",\"{1}\"",progname, parameters);
            return OnExecuteCheckError(CmdFrm);
        }

        /// <summary>
        /// Only the first name is used and any further names are ignored. With no names, the bare
        /// PROGram:EXIT is sent.
        /// </summary>
        public iResponse StopProgram(params string[] progname)
        {
            var CmdFrm = string.Empty;
            if(progname.Length != 0)
               CmdFrm  = string.Format("PROGram:EXIT \"{0}\"", progname[0]);
            else  CmdFrm  = @"PROGram:EXIT";
            return OnExecuteCheckError(CmdFrm);
        }

        /// <summary>
        /// Mirrors StopProgram: the first name is quoted after STATe?, and with no names the bare
        /// query is sent. The reply is returned as raw text.
        /// </summary>
        public iResponse<string> CheckProgramState(params string[] progname)
        {
            var rt = string.Empty;
            if(progname.Length != 0)
               rt  = string.Format("PROGram:STATe? \"{0}\"", progname[0]);
            else  rt  = @"PROGram:STATe?";
            return InnerGetString(rt);
        }

        public iResponse<bool> GetDeviceIsRunScreenSaver()
        {
            var rts = new List<iResult>();
            // In a verbatim string a doubled quote is one quote, so the device receives the fixed
            // program path inside a single pair of double quotes.
            const string CmdFrm = @"PROGram:STATe? ""\FlashDisk\ATC\ScreenSaver.exe""";
            
            // The reply is parsed as an integer. Any nonzero value means the program is reported
            // as running, and 0 means it is not.
            var resp = OnExecute(r => r.Outputs.Launch(iResultType.Other,
                                                   s => Convert.ToInt32(s) != 0), CmdFrm);
            // The query's content is kept in rts so that both the error return and the success
            // return carry it.
            rts.AddRange(resp.Content);
            if (!resp.IsCorrect)
            {
                return new iResponse<bool>(rts, resp.ErrorCode);
            }

            return  new iResponse<bool>(rts, resp.Result);
        }

        public iResponse StartScreenSaver()
        {
            var rts = new List<iResult>();
            const string CmdFrm = @"PROGram:RUN ""\FlashDisk\ATC\ScreenSaver.exe""";
            // Uses the overload that takes an iPolicy, built here with the values 5000, 100 and 1,
            // and passes the fixed screen saver path in quotes.
            var resp = OnExecuteCheckError(new iPolicy( 5000, 100, 1), CmdFrm);
            // The command's content is copied into rts. On failure its error code is returned with
            // that content, and on success the content alone.
            rts.AddRange(resp.Content);
            if (!resp.IsCorrect)
            {
                return new iResponse(rts, resp.ErrorCode);
            }
            return  new iResponse(rts);
        }

        public iResponse StopScreenSaver()
        {
            var rts = new List<iResult>();
            const string CmdFrm = @"PROGram:EXIT ""\FlashDisk\ATC\ScreenSaver.exe""";
            // Same iPolicy values and same result handling as StartScreenSaver, but sends
            // PROGram:EXIT for the same fixed path.
            var resp = OnExecuteCheckError(new iPolicy( 5000, 100, 1), CmdFrm);
            rts.AddRange(resp.Content);
            if (!resp.IsCorrect)
            {
                return new iResponse(rts, resp.ErrorCode);
            }
            return new iResponse(rts);
        }

        #endregion
        #region 日志管理

        public iResponse<string[]> GetAllLog()
        {
            var CmdFrm = @"TRACe:CATalog?";
            // The catalog reply comes back as one text line and is turned into an array of log
            // names inside the conversion lambda.
            return OnExecute(r => r.Outputs.Launch(iResultType.Other, s =>
                {
                    var builder = new StringBuilder();
                    var value = s.ToString();
                    //"Capacity= 90(KB), Total Size= 0(bytes), <a_2014-8-25_12-1-52.log>, <a_2014-8-26_12-1-19.log>"   
                    string pattern = ", <([\\w -]*.log)>";
                    // The reply text, the builder and the pattern go to envirment. Whatever it
                    // leaves in builder is what gets split below.
                    envirment(value, builder, pattern);
                    string transformVoice = builder.ToString().Trim();
                    // The builder text is trimmed and split on commas. If envirment leaves the
                    // builder empty, Split returns a one-element array holding an empty string
                    // rather than an empty array.
                    return transformVoice.Split(',');
                }), CmdFrm);
        }

        public iResponse<string> GetLogData(int number)
        {
            // The log number goes into the command header itself. For example, number 2 produces
            // TRACe2:DATA?.
            var CmdFrm = string.Format(@"TRACe{0}:DATA?", number);
            return InnerGetString(CmdFrm);
        }

        public iResponse StartLogging()
        {
            var CmdFrm = @"TRACe:STARt";
            // Starts trace collection on the device. StopLogging sends the matching STOP command.
            return OnExecuteCheckError(CmdFrm);
        }

        public iResponse StopLogging()
        {
            var CmdFrm = @"TRACe:STOP";
            return OnExecuteCheckError(CmdFrm);
        }

        /// <summary>
        /// 查询日志采集，0:未开启；1：已开启；
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetLogState()
        {
            // The state reply is returned as raw text. It is not converted to OpenCloseState or to
            // an integer.
            var CmdFrm = @"TRACe:STATe?";
            return InnerGetString(CmdFrm);
        }

        #endregion
        #region 背光

        /// <summary>
        /// 实际亮度值设置(0-255)。
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public iResponse SetBrightnessValue(string level)
        {
            // The level text is appended after Value and a comma unchanged. For example, 128
            // produces DISPlay:BRIGhtness Value,128, and the stated 0 to 255 range is not checked
            // here.
            var CmdFrm = string.Format(@"DISPlay:BRIGhtness Value,{0}", level);
            return OnExecuteCheckError(CmdFrm);
        }

        /// <summary>
        /// 实际亮度值设置查询(0-255)。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetBrightnessValue()
        {
            // The Value argument after the query selects the raw brightness reading, returned as
            // text.
            var CmdFrm = @"DISPlay:BRIGhtness? Value";
            return InnerGetString(CmdFrm);
        }

        /// <summary>
        /// 百分比亮度设置(1-100)。
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public iResponse SetBrightnessPercentage(string level)
        {
            // Same shape as SetBrightnessValue with the Percentage selector. For example, 50
            // produces DISPlay:BRIGhtness Percentage,50.
            var CmdFrm = string.Format(@"DISPlay:BRIGhtness Percentage,{0}", level);
            return OnExecuteCheckError(CmdFrm);
        }

        /// <summary>
        /// 百分比亮度查询(1-100)。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetBrightnessPercentage()
        {
            // The Percentage argument selects the percentage reading, returned as text.
            var CmdFrm = @"DISPlay:BRIGhtness? Percentage";
            return InnerGetString(CmdFrm);
        }

        #endregion
        #region 系统显示
        /// <summary>
        /// 设置弹出信息框
        /// </summary>
        /// <param name="Message">字符信息</param>
        /// <returns></returns>
        public iResponse DisplayDialogBox(string Message)
        {
            // The message is wrapped in one pair of double quotes, because the verbatim string's
            // doubled quotes each become a single quote.
            var CmdFrm = string.Format(@"DISPlay:MESSagebox ""{0}""", Message);
            return OnExecuteCheckError(CmdFrm);
        }

        /// <summary>
        /// 获取放置的小数点后面的位数
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetControlTemperatureDecimalNumber()
        {
            // This query is read through InnerGetInt32. The REF, CHTemp and ELECtric decimal
            // queries below instead read a ChannelValue result and take its ChannelInt32.
            var CmdFrm = @"DISPlay:DECimals:CONTrol?";
            return InnerGetInt32(CmdFrm);
        }

        /// <summary>
        /// 设置放置的小数点后面的位数
        /// </summary>
        /// <param name="decimals"></param>
        /// <returns></returns>
        public iResponse SetControlTemperatureDecimalNumber(int decimals)
        {
            // The decimal count is sent as integer text with no range check in this method.
            var CmdFrm = string.Format(@"DISPlay:DECimals:CONTrol {0}", decimals);
            return OnExecuteCheckError(CmdFrm);
        }

        /// <summary>
        /// 获取目标温度小数点后面的位数
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetExternalTemperatureDecimalNumber()
        {
            var CmdFrm = @"DISPlay:DECimals:REF?";
            // Reads the reply as a ChannelValue result and takes its ChannelInt32.
            return OnExecute(r => r.Outputs.Launch(iResultType.ChannelValue, s => s.ChannelInt32),
                             CmdFrm);
        }

        /// <summary>
        /// 设置目标温度小数点后面的位数
        /// </summary>
        /// <param name="decimals"></param>
        /// <returns></returns>
        public iResponse SetExternalTemperatureDecimalNumber(int decimals)
        {
            // Sends the count for the REF node unchanged.
            var CmdFrm = string.Format(@"DISPlay:DECimals:REF {0}", decimals);
            return OnExecuteCheckError(CmdFrm);
        }

        /// <summary>
        /// 获取通道小数点后面位数
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetMeasurementTemperatureDecimalNumber()
        {
            var CmdFrm = @"DISPlay:DECimals:CHTemp?";
            // Same ChannelValue conversion as the REF query, for the CHTemp node.
            return OnExecute(r => r.Outputs.Launch(iResultType.ChannelValue, s => s.ChannelInt32),
                             CmdFrm);
        }

        /// <summary>
        /// 设置通道小数点后面位数
        /// </summary>
        /// <param name="decimals"></param>
        /// <returns></returns>
        public iResponse SetMeasurementTemperatureDecimalNumber(int decimals)
        {
            // Sends the count for the CHTemp node unchanged.
            var CmdFrm = string.Format(@"DISPlay:DECimals:CHTemp {0}", decimals);
            return OnExecuteCheckError(CmdFrm);
        }


        /// <summary>
        /// 获取电气值小数点后面位数
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetElectricDisplayDecimalNumber()
        {
            var CmdFrm = @"DISPlay:DECimals:ELECtric?";
            // Same ChannelValue conversion for the ELECtric node.
            return OnExecute(r => r.Outputs.Launch(iResultType.ChannelValue, s => s.ChannelInt32),
                             CmdFrm);
        }

        /// <summary>
        /// 设置电气值小数点后面位数
        /// </summary>
        /// <param name="decimals"></param>
        /// <returns></returns>
        public iResponse SetElectricDisplayDecimalNumber(int decimals)
        {
            // Sends the count for the ELECtric node unchanged.
            var CmdFrm = string.Format(@"DISPlay:DECimals:ELECtric {0}", decimals);
            return OnExecuteCheckError(CmdFrm);
        }

        public iResponse<bool> GetDeviceIsShowMainForm()
        {
            var rts = new List<iResult>();
            //DISPlay:HOME?
            const string policyFormat = @"^DISPlay:HOME\?$";
            // Asks IsSupportedCommand whether the anchored pattern for the HOME query is supported
            // before sending it. A failed check passes its error code through, and an unsupported
            // command gives Fault6000.
            var resp = IsSupportedCommand(policyFormat);
            rts.AddRange(resp.Content);
            if (!resp.IsCorrect)
            {
                return new iResponse<bool>(rts, resp.ErrorCode);
            }
            if (!resp.Result)
            {
                return new iResponse<bool>(rts, iErrorCode.Fault6000);
            }
            const string CmdFrm = @"DISPlay:HOME?";
            // A reply of 1 maps to true, and any other integer maps to false.
            var resp1 = OnExecute(r => r.Outputs.Launch(iResultType.ChannelValue,
                                                    s => Convert.ToInt32(s) == 1), CmdFrm);
            // rts now holds the content of both the support check and the query, in that order,
            // for every return below.
            rts.AddRange(resp1.Content);
            if (!resp1.IsCorrect)
            {
                return new iResponse<bool>(rts, resp1.ErrorCode);
            }

            return  new iResponse<bool>(rts, resp1.Result);
        }

        public iResponse SetDeviceGoBackToMainForm()
        {
            var rts = new List<iResult>();
            //DISPlay:HOMe
            const string policyFormat = @"^DISPlay:HOME$";
            // The same support gate as GetDeviceIsShowMainForm, with a pattern anchored on the
            // command form that has no question mark.
            var resp = IsSupportedCommand(policyFormat);
            rts.AddRange(resp.Content);
            if (!resp.IsCorrect)
            {
                return new iResponse(rts,  resp.ErrorCode);
            }
            if (!resp.Result)
            {
                return new iResponse(rts,  iErrorCode.Fault6000);
            }
            const string CmdFrm = @"DISPlay:HOME";
            // Sends the command with the same iPolicy values used for the screen saver program.
            // The support check and command content are both collected in rts.
            var resp1 = OnExecuteCheckError(new iPolicy( 5000, 100, 1), CmdFrm);
            rts.AddRange(resp1.Content);
            if (!resp1.IsCorrect)
            {
                return new iResponse(rts,  resp1.ErrorCode);
            }
            return  new iResponse(rts);
        }
        #endregion
        #region 系统主题

        public iResponse<SystemThemeModel> GetSystemTheme()
        {
            var cmd = @"DISPlay:THEMe?";
            // Only an exact, case-sensitive match of Light gives SystemThemeModel.Light. Any other
            // reply, including light in lower case or an empty string, gives Dark.
            return OnExecute(
                r =>
                r.Outputs.Launch(iResultType.Other,
                                 s => s.Equals("Light") ? SystemThemeModel.Light : SystemThemeModel.Dark), cmd);
        }

        public iResponse SetSystemTheme(SystemThemeModel model, OpenCloseState restartSwitch)
        {
            string cmd = string.Empty;
            // Convert.ToInt32 on the enum yields its underlying number, so the command reads
            // DISPlay:THEMe Light,n or Dark,n, where n is the numeric value of restartSwitch.
            if (model == SystemThemeModel.Light)
                cmd = string.Format(@"DISPlay:THEMe Light,{0}", Convert.ToInt32(restartSwitch));
            else
                cmd = string.Format(@"DISPlay:THEMe Dark,{0}", Convert.ToInt32(restartSwitch));
            return OnExecuteCheckError(cmd);
        }
        #endregion
        #region 单位设置

        /// <summary>
        /// 设置温度单位。
        /// </summary>
        /// <param name="unit">
        /// 温度单位。
        /// </param>
        /// <returns>
        /// 操作结果。
        /// </returns>
        /// <seealso cref="Selbera.Domain.Unit"/>
        public iResponse SetTemperatureUnit(Unit unit)
        {
            // GetUnitID turns the Unit into the identifier placed after the UNIT:TEMPerature
            // header.
            var CmdFrm = string.Format("UNIT:TEMPerature {0}", GetUnitID(unit));
            return OnExecuteCheckError(CmdFrm);
        }

        /// <summary>
        /// 查询温度单位。
        /// </summary>
        /// <returns>
        /// 操作结果。
        /// 温度单位。
        /// </returns>
        /// <seealso cref="Selbera.Domain.Unit"/>
        public iResponse<Unit> GetTemperatureUnit()
        {
            var CmdFrm = "UNIT:TEMPerature?";
            // AnalyseTemperatureUnit is passed as the parser to OnExecute and turns the device
            // reply into a Unit.
            return OnExecute<Unit>(AnalyseTemperatureUnit, CmdFrm);
        }
        #endregion
        #region 任务管理

        public iResponse<int> GetInstrumentCount()
        {
            // Counts all instruments without a filter. The overload below counts only those
            // matching a search condition.
            var CmdFrm = @"TASK:INSTrument:COUNt?";
            return InnerGetInt32(CmdFrm);
        }

        public iResponse<int> GetInstrumentCount(DIInstrumentSearchCandition condition)
        {
            // ObjectToJson serialises the condition, and the JSON text is wrapped in double quotes
            // after the search count query.
            var jsonStr = ObjectToJson(condition);
            var cmd = string.Format("TASK:INSTrument:SEARch:COUNt? \"{0}\"", jsonStr);
            return InnerGetInt32(cmd);
        }

        public iResponse<List<DIInstrumentHeader>> GetInstrumentHeaders(int startIndex, int count)
        {
            // Pages through the catalog. For example, startIndex 0 and count 20 produce
            // TASK:INSTrument:CATalog? 0,20, and GetTaskData is asked for a
            // List<DIInstrumentHeader> from the reply.
            string Exe = string.Format("TASK:INSTrument:CATalog? {0},{1}",
                                       startIndex, count);
            return GetTaskData<List<DIInstrumentHeader>>(Exe);
        }

        public iResponse<List<DIInstrumentHeader>> GetInstrumentHeaders(
            DIInstrumentSearchCandition condition, int startIndex, int count)
        {
            // The condition is serialised to JSON and placed in quotes ahead of startIndex and
            // count. Paging then works as in the unfiltered overload, and GetTaskData returns the
            // list.
            var json = ObjectToJson(condition);
            var Exe = string.Format("TASK:INSTrument:SEARch:CATalog?  \"{0}\",{1},{2}",
                                    json, startIndex, count);
            return GetTaskData<List<DIInstrumentHeader>>(Exe);
        }
        #endregion
    }
}
