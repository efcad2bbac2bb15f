/*
 * Drives a LANTAFEN box through an IP endpoint, a serial port, prebuilt settings or an existing
 * comm client. Every constructor leaves transport setup to CPPIBaseDevice and then calls
 * ConstructDefaultInfo. Read commands pass OnExecute<string> a delegate that turns the reply bytes
 * into text, together with the command number and an empty payload. Write commands pass ASCII
 * bytes to OnExecute and keep only IsCorrect. IsExist, GetName and GetSN meet the base device
 * contract using these commands, and Upgrade relies on the shared Policy timeout set in
 * ConstructDefaultInfo.
 */
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using System;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Text;
using Selbera.Domain;

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// Device driver for the LANTAFEN box. Every command is a GMII number sent through the base
    /// OnExecute.
    /// </summary>
    public class LANTAFEN_Box3 : CPPIBaseDevice
    {
        public LANTAFEN_Box3(IPAddress ipAddress, int port, bool isConnectionOriented)
            :base(ipAddress, port, isConnectionOriented)
        {
            ConstructDefaultInfo();
        }

        public LANTAFEN_Box3(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
            ConstructDefaultInfo();
        }

        public LANTAFEN_Box3(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            ConstructDefaultInfo();
        }

        public LANTAFEN_Box3(string serialPortName)
            : base(serialPortName, new DefaultDeviceCommSettings(true, true, true, 115200, 8, StopBits.Two, Parity.None))
        {
            ConstructDefaultInfo();
        }

        public LANTAFEN_Box3(CommSettings settings)
            : base(settings)
        {
            ConstructDefaultInfo();
        }

        public LANTAFEN_Box3(ICommClient commInstance)
            : base(commInstance)
        {
            ConstructDefaultInfo();
        }


        /// <summary>
        /// Runs after every base constructor, so the values here replace whatever the base set.
        /// Policy is replaced by a fresh iPolicy before its timeout is set, discarding any earlier
        /// policy object. Upgrade later restores this same 3000 timeout.
        /// </summary>
        private void ConstructDefaultInfo()
        {
            this.SetDefaultDeviceCommSettings(new DefaultDeviceCommSettings(true, true, true, 115200, 8, StopBits.One, Parity.None));
            this.Name = "LANTAFEN_Box3";
            this.SN = string.Empty;
            this.Tag = new object();
            this.Policy = new iPolicy();
            this.Policy.RequestTimeOut = 3000;
            this.Address = 0xFF;
            this.Control = 0x02;
            this.RetryCount = 1;
            this.RetryTimeSpan = 300;
        }

        #region public function

        /// <summary>
        /// Switch LANTAFEN's channel at GMII#500
        /// </summary>
        /// <param name="channelType"></param>
        /// <param name="channelNo"></param>
        /// <returns></returns>
        public iResponse SwitchChannel(byte channelType, byte channelNo)
        {
            // The payload is exactly two bytes, type first and number second; the byte parameters
            // already limit each value to 0 to 255.
            byte[] parameter = new byte[] { channelType, channelNo };
            return OnExecute((ushort)500, parameter);
        }

        /// <summary>
        /// Read LANTAFEN's firmware version at GMII#6
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetFirmwareVersion()
        {
            // Decodes the reply as ASCII, where bytes above 0x7F become '?', and strips NUL
            // padding. For example, bytes 'V','1',0,0 give "V1". An empty or all-NUL reply leaves
            // an empty string, and the handler then returns false.
            AnalyseReturnValueHandler_Byte<string> analyse = (byte[] returnValue, out string result) =>
            {
                result = Encoding.ASCII.GetString(returnValue).Replace("\0", "");
                if (string.IsNullOrEmpty(result))
                {
                    return false;
                }
                return true;
            };
            return OnExecute<string>(analyse, (ushort)6, new byte[0]);
        }

        /// <summary>
        /// Read LANTAFEN's hardware version at GMII#8
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHardwareVersion()
        {
            // Same decoding and empty-string rule as GetFirmwareVersion.
            AnalyseReturnValueHandler_Byte<string> analyse = (byte[] returnValue, out string result) =>
            {
                result = Encoding.ASCII.GetString(returnValue).Replace("\0", "");
                if (string.IsNullOrEmpty(result))
                {
                    return false;
                }
                return true;
            };
            return OnExecute<string>(analyse, (ushort)8, new byte[0]);
        }

        /// <summary>
        /// Read device code at GMII#4
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetDeviceCode()
        {
            AnalyseReturnValueHandler_Byte<string> analyse = (byte[] returnValue, out string result) =>
            {
                // Unlike the other readers, this one returns true for an empty string, so a blank
                // device code counts as a correct response with an empty Result.
                result = Encoding.ASCII.GetString(returnValue).Replace("\0", "");
                return true;
            };
            return OnExecute<string>(analyse, (ushort)4, new byte[0]);
        }

        /// <summary>
        /// Set device code at GMII#5
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public bool SetDeviceCode(string code)
        {
            // Encoding.ASCII turns any non-ASCII character into '?', and a null code throws
            // ArgumentNullException here before anything is sent.
            byte[] data = Encoding.ASCII.GetBytes(code);
            // Only the success flag is kept; the reply body is discarded.
            return this.OnExecute((ushort)5, data).IsCorrect;
        }

        /// <summary>
        /// Read device label at GMII#10
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetDeviceLabel()
        {
            // Same decoding and empty-string rule as GetFirmwareVersion.
            AnalyseReturnValueHandler_Byte<string> analyse = (byte[] returnValue, out string result) =>
            {
                result = Encoding.ASCII.GetString(returnValue).Replace("\0", "");
                if (string.IsNullOrEmpty(result))
                {
                    return false;
                }
                return true;
            };
            return OnExecute<string>(analyse, (ushort)10, new byte[0]);
        }

        /// <summary>
        /// Set device label at GMII#11
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        public bool SetDeviceLabel(string label)
        {
            // Same ASCII rules as SetDeviceCode: non-ASCII characters become '?' and null throws.
            byte[] data = Encoding.ASCII.GetBytes(label);
            return this.OnExecute((ushort)11, data).IsCorrect;
        }

        /// <summary>
        /// Sends command 999 with no payload and reports only whether the reply was correct.
        /// </summary>
        public bool Upgrade()
        {
            var response = OnExecute((ushort)999, new byte[0]);
            //重新将超时时间设置回去
            this.Policy.RequestTimeOut = 3000;
            // The timeout is reset before this check, so it is restored whether the command
            // succeeded or failed. This overrides any value a caller set beforehand.
            if (response.IsCorrect)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Read junction box device code at GMII#904
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetJunctionBoxDeviceCode()
        {
            // Same decoding and empty-string rule as GetFirmwareVersion, applied to command 904.
            AnalyseReturnValueHandler_Byte<string> analyse = (byte[] returnValue, out string result) =>
            {
                result = Encoding.ASCII.GetString(returnValue).Replace("\0", "");
                if (string.IsNullOrEmpty(result))
                {
                    return false;
                }
                return true;
            };
            return OnExecute<string>(analyse, (ushort)904, new byte[0]);
        }

        /// <summary>
        /// Read junction box firmware version at GMII#906
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetJunctionBoxFirmwareVersion()
        {
            // Same decoding and empty-string rule as GetFirmwareVersion, applied to command 906.
            AnalyseReturnValueHandler_Byte<string> analyse = (byte[] returnValue, out string result) =>
            {
                result = Encoding.ASCII.GetString(returnValue).Replace("\0", "");
                if (string.IsNullOrEmpty(result))
                {
                    return false;
                }
                return true;
            };
            return OnExecute<string>(analyse, (ushort)906, new byte[0]);
        }

        /// <summary>
        /// Read junction box hardware version at GMII#908
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetJunctionBoxHardwareVersion()
        {
            // Same decoding and empty-string rule as GetFirmwareVersion, applied to command 908.
            AnalyseReturnValueHandler_Byte<string> analyse = (byte[] returnValue, out string result) =>
            {
                result = Encoding.ASCII.GetString(returnValue).Replace("\0", "");
                if (string.IsNullOrEmpty(result))
                {
                    return false;
                }
                return true;
            };
            return OnExecute<string>(analyse, (ushort)908, new byte[0]);
        }

        /// <summary>
        /// The device is recognized only if its firmware version string contains "LANTAFEN-M3". A
        /// timeout or an empty reply counts as absent.
        /// </summary>
        public override bool IsExist()
        {
            iResponse<string> response = GetFirmwareVersion();

            // Contains is ordinal and case-sensitive, and the && means Result is examined only
            // when IsCorrect is true.
            if (response.IsCorrect && response.Result.Contains("LANTAFEN-M3"))
            {
                return true;
            }
            return false;
        }

        public override string GetName()
        {
            // Returns the Name assigned in ConstructDefaultInfo unless a caller has changed it.
            return this.Name;
        }

        public override string GetSN()
        {
            // Falls back to an empty string when the read fails. Because GetDeviceCode accepts a
            // blank code, an empty string can also mean a correct reply that carried no code.
            var response = GetDeviceCode();
            if (response.IsCorrect)
                return response.Result;
            return "";
        }

        #endregion
    }
}
