using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.ConST;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Domain;
using Selbera.Domain.Mechanics;
using Selbera.Domain.Thermology;

namespace Selbera.Comm.Data.CDP
{
    /// <summary>
    /// A DPS-EX pressure module (also the DPSEXBase of 006 and 011), spoken to in ConST: through the transport
    /// it is given (the module of an HPC or APC2), or on its own serial port (006's DPS/CDP/PMK/DS modules),
    /// where requests and replies end in "\0". Reads "&lt;address&gt;:R:&lt;CMD&gt;[:&lt;arg&gt;]" are answered
    /// "&lt;address&gt;:F:&lt;CMD&gt;:&lt;field&gt;[:&lt;field&gt;...]", writes "...:OK", refusals "&lt;address&gt;:E:&lt;CMD&gt;:&lt;code&gt;".
    /// Written from its callers (006 iDPSEX); commands: stubs/devices/README.md, section "DPSEX".
    /// </summary>
    public class DPSEX : ConSTBaseDevice
    {
        public DPSEX(ICommClient commInstance)
            : base(commInstance)
        {
        }

        public DPSEX(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            CmdPostfixs = new char[] { '\0' };
            Policy = new iPolicy(1000, 100, 1, CmdPostfixs);
        }

        public bool Connected
        {
            get { return CommInstance.IsOpen; }
        }

        public iResponse<string> GetVersion()
        {
            return Read("OVER", f => string.Join(":", f));
        }

        public iResponse<string> GetDevType()
        {
            return Read("OTYPE", f => f[0]);
        }

        public override string GetSN()
        {
            iResponse<string> r = Read("ODEVSN", f => f[0]);
            if (r.IsCorrect)
                SN = r.Result;
            return r.IsCorrect ? r.Result : string.Empty;
        }

        /// <summary>"&lt;value&gt;:&lt;unit&gt;", zero offset taken off, in the display unit.</summary>
        public iResponse<Pressure> GetPressure()
        {
            return Read("OPRES", f => new Pressure(ToDouble(f[0]), Unit.Parse(f[1])));
        }

        public iResponse<Temperature> GetTemperature()
        {
            return Read("OTEMP", f => new Temperature(ToDouble(f[0]), Unit.Parse(f[1])));
        }

        /// <summary>"&lt;code&gt;:&lt;name&gt;" of the display unit (set by "W:OUNIT:&lt;code&gt;").</summary>
        public iResponse<Unit> GetPressureUnit()
        {
            return Read("OUNIT", f => Unit.Parse(int.Parse(f[0], CultureInfo.InvariantCulture)));
        }

        /// <summary>"&lt;lower&gt;:&lt;upper&gt;:&lt;unit&gt;" of the module's (present) range.</summary>
        public iResponse<PressureRange> GetPressureRange()
        {
            return Read("ORANGE", f => new PressureRange(ToDouble(f[0]), ToDouble(f[1]), Unit.Parse(f[2])));
        }

        /// <summary>0 gauge, 1 absolute.</summary>
        public iResponse<PressureType> GetPressureType()
        {
            return Read("OPTYPE", f => (PressureType)int.Parse(f[0], CultureInfo.InvariantCulture));
        }

        public iResponse<int> GetManyRangeCount()
        {
            return Read("ORANGENUM", f => int.Parse(f[0], CultureInfo.InvariantCulture));
        }

        /// <summary>Range id (from 1): "&lt;lower&gt;:&lt;upper&gt;:&lt;unit&gt;:&lt;type&gt;:&lt;accuracy %&gt;".</summary>
        public iResponse<PressureRangeDetailedInfo> GetManyRangeInfoByID(int id)
        {
            return Read("ORANGEINFO", f => new PressureRangeDetailedInfo(
                new PressureRange(ToDouble(f[0]), ToDouble(f[1]), Unit.Parse(f[2])),
                (PressureType)int.Parse(f[3], CultureInfo.InvariantCulture),
                new Accuracy(ToDouble(f[4]), AccuracyUnit.Percent)), id.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The display's resolution: 4 or 5 digits.</summary>
        public iResponse<int> GetDisplayDigit()
        {
            return Read("ODIGIT", f => int.Parse(f[0], CultureInfo.InvariantCulture));
        }

        public iResponse SetDisplayDigit(int digit)
        {
            return Write("ODIGIT", digit.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Zeroes the module at the present pressure (refused with 05 away from zero).</summary>
        public iResponse PressureZero()
        {
            return Write("OZERO", "1");
        }

        public iResponse CanclePressureZero()
        {
            return Write("OZERO", "0");
        }

        /// <summary>"1" when the module holds calibration data, else "0".</summary>
        public iResponse<PressureCalState> PCAL_GetState()
        {
            return Read("PCALSTATE", f => new PressureCalState(f[0] == "1"));
        }

        /// <summary>"yyyy-MM-dd".</summary>
        public iResponse<DateTime> GetManufactureDate()
        {
            return Read("OPRODATE", f => DateTime.ParseExact(f[0], "yyyy-MM-dd", CultureInfo.InvariantCulture));
        }

        protected override iErrorCode GetDeviceErrorCode(string data)
        {
            string description;
            return new iErrorCode(data, FaultIDConverter.FaultDictionary.TryGetValue(data, out description) ? description : string.Empty);
        }

        private iResponse<T> Read<T>(string command, Func<string[], T> parse, params string[] args)
        {
            return Exchange(RWMark.Read, command, parse, args);
        }

        private iResponse Write(string command, params string[] args)
        {
            iResponse<bool> r = Exchange(RWMark.Write, command, f => f[0] == "OK", args);
            return new iResponse(r.Content, r.IsCorrect && !r.Result ? iErrorCode.Fault3002 : r.ErrorCode);
        }

        /// <summary>
        /// One request, repeated RetryCount times while no fitting reply comes; a refusal ("E") ends it with
        /// the module's code, a reply that does not parse with Fault3001.
        /// </summary>
        private iResponse<T> Exchange<T>(RWMark mark, string command, Func<string[], T> parse, string[] args)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode error = iErrorCode.Fault2001;
            for (int attempt = 0; attempt <= RetryCount; attempt++)
            {
                if (attempt > 0)
                    Thread.Sleep(RetryTimeSpan);
                iResult result = Execute(mark, command, args);
                results.Add(result);
                if (result == null || !result.IsCorrect)
                {
                    error = iErrorCode.Fault2001;
                    continue;
                }
                string[] fields = result.GetResultString().Replace("\0", "").Replace("\r", "").Replace("\n", "").Split(':');
                if (fields.Length > 3 && fields[1] == "E")
                    return new iResponse<T>(results, GetDeviceErrorCode(fields[3]));
                if (fields.Length < 4 || fields[1] != "F" || fields[2] != command)
                {
                    error = iErrorCode.Fault3002;
                    continue;
                }
                try
                {
                    string[] values = new string[fields.Length - 3];
                    Array.Copy(fields, 3, values, 0, values.Length);
                    return new iResponse<T>(results, parse(values));
                }
                catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException || ex is OverflowException)
                {
                    error = iErrorCode.Fault3001;
                }
            }
            return new iResponse<T>(results, error);
        }

        private static double ToDouble(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
