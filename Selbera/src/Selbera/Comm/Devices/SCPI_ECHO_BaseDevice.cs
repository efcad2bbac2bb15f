using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Text;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// A device spoken to in SCPI text lines. Each command is sent followed by CmdPostfixs. With
    /// IsSupportECHO the device first sends every command line back; the echo is taken off, so a
    /// query's result is its reply line and a set command's result is its echo. A set command is
    /// checked by the error query (ErrorQuery, reply "&lt;code&gt;,\"&lt;message&gt;\"", 0 = no error).
    /// A failed call is repeated RetryCount times, RetryTimeSpan ms apart.
    /// </summary>
    public class SCPI_ECHO_BaseDevice : BaseDevice
    {
        /// <summary>The SCPI error query; it takes the oldest error from the device's queue.</summary>
        public const string ErrorQuery = "SYSTem:ERRor?";

        public SCPI_ECHO_BaseDevice(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
            InitializeDefaults();
        }

        public SCPI_ECHO_BaseDevice(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
            InitializeDefaults();
        }

        public SCPI_ECHO_BaseDevice(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            InitializeDefaults();
        }

        public SCPI_ECHO_BaseDevice(string serialPortName, DefaultDeviceCommSettings settings)
            : base(serialPortName, settings)
        {
            InitializeDefaults();
        }

        public SCPI_ECHO_BaseDevice(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
            InitializeDefaults();
        }

        public SCPI_ECHO_BaseDevice(CommSettings settings)
            : base(settings)
        {
            InitializeDefaults();
        }

        public SCPI_ECHO_BaseDevice(ICommClient commInstance)
            : base(commInstance)
        {
            InitializeDefaults();
        }

        private void InitializeDefaults()
        {
            CmdPostfixs = new char[] { '\n' };
            Policy = new iPolicy(1000, 100, 1, CmdPostfixs);
        }

        public bool IsSupportECHO { get; set; }
        public char[] CmdPostfixs { get; set; }

        private Encoding TextEncoding
        {
            get { return CommInstance.Settings != null && CommInstance.Settings.Encoding != null ? CommInstance.Settings.Encoding : Encoding.ASCII; }
        }

        /// <summary>A SCPI query ("...?") or a ConST read ("addr:R:CMD", e.g. the echo probe "255:R:OVER").</summary>
        private static bool IsQuery(string command)
        {
            return command.IndexOf('?') >= 0 || command.IndexOf(":R:", StringComparison.Ordinal) >= 0;
        }

        #region Execute

        public iResult Execute(string command)
        {
            return Execute(Policy, command);
        }

        /// <summary>
        /// Sends the commands one after another; the result holds their replies, one line each.
        /// </summary>
        public iResult Execute(params string[] commands)
        {
            if (commands.Length == 1)
                return Execute(Policy, commands[0]);
            List<string> lines = new List<string>();
            iResult last = new iResult();
            foreach (string command in commands)
            {
                last = Execute(Policy, command);
                if (!last.IsCorrect)
                    return last;
                lines.Add(last.GetResultString());
            }
            string postfix = new string(CmdPostfixs);
            return new iResult(CommInstance, last.Command, last.Policy, TextEncoding.GetBytes(string.Join(postfix, lines) + postfix));
        }

        /// <summary>
        /// One exchange: the reply of a query, the echo of a set command (when the device echoes), or
        /// no data for a set command of a device that does not echo.
        /// </summary>
        public iResult Execute(iPolicy policy, string command)
        {
            return Execute(policy, command, IsQuery(command));
        }

        /// <summary>
        /// As Execute(policy, command); query says whether a reply is awaited (a command handed to a reply parser is
        /// a query even without '?', e.g. the tunnel commands "...:COMMand \"&lt;Base64&gt;\"").
        /// </summary>
        private iResult Execute(iPolicy policy, string command, bool query)
        {
            iTextCommand text = new iTextCommand(command, CmdPostfixs, TextEncoding);
            if (!IsSupportECHO && !query)
            {
                CommInstance.ExetuteNonQuery(text);
                return new iResult(CommInstance, text, policy);
            }
            iResult result = CommInstance.Execute(text, policy);
            if (!IsSupportECHO || !result.IsCorrect)
                return result;
            // The echo comes first; a query's reply may come in the same chunk, start in it (002's Bluetooth client
            // ends a read once an end of line has come, and a notification carries 20 bytes) or come after it.
            List<string> lines = SplitLines(result.GetResultString(), policy);
            string eof = policy.Eof == null || policy.Eof.Length == 0 ? "\n" : new string(policy.Eof);
            if (lines.Count > 0 && lines[0].Trim() == command.Trim())
            {
                if (!query)
                    return result;
                lines.RemoveAt(0);
                if (lines.Count == 0 || !TextEncoding.GetString(result.Data).EndsWith(eof))
                {
                    iResult rest = CommInstance.ExecuteScalar(policy);
                    if (rest.IsCorrect)
                        return new iResult(CommInstance, text, policy, TextEncoding.GetBytes(string.Join(eof, lines) + TextEncoding.GetString(rest.Data)));
                    if (lines.Count == 0)
                        return new iResult(CommInstance, text, policy);
                }
            }
            return new iResult(CommInstance, text, policy, TextEncoding.GetBytes(string.Join(eof, lines) + eof));
        }

        private static List<string> SplitLines(string text, iPolicy policy)
        {
            char[] separators = policy.Eof != null && policy.Eof.Length > 0 ? policy.Eof : new char[] { '\n' };
            List<string> lines = new List<string>();
            foreach (string line in text.Split(separators))
            {
                string trimmed = line.Trim('\r');
                if (trimmed.Length > 0)
                    lines.Add(trimmed);
            }
            return lines;
        }

        /// <summary>
        /// Sends a command whose reply is not awaited (the echo is, when the device echoes).
        /// </summary>
        public iResult ExetuteNonQuery(string command)
        {
            if (IsSupportECHO)
                return Execute(Policy, command);
            iTextCommand text = new iTextCommand(command, CmdPostfixs, TextEncoding);
            CommInstance.ExetuteNonQuery(text);
            return new iResult(CommInstance, text, Policy);
        }

        /// <summary>
        /// The reply text of an exchange; false with Fault2001 when nothing came back.
        /// </summary>
        public bool AnalyseResult(out string data, out iErrorCode errorCode, iResult result)
        {
            if (result != null && result.IsCorrect)
            {
                data = result.GetResultString();
                errorCode = iErrorCode.None;
                return true;
            }
            data = string.Empty;
            errorCode = iErrorCode.Fault2001;
            return false;
        }

        #endregion

        #region OnExecute

        public iResponse<string> OnExecute(params string[] cmds)
        {
            return OnExecute(Policy, cmds);
        }

        /// <summary>
        /// The reply text (the lines of several replies joined by ',').
        /// </summary>
        public iResponse<string> OnExecute(iPolicy policy, params string[] cmds)
        {
            return OnExecute<string>((string[] returnValue, out string result) =>
            {
                result = string.Join(",", returnValue);
                return true;
            }, policy, cmds.Length, false, cmds);
        }

        public iResponse<T> OnExecute<T>(AnalyseReturnValueHandler<T> handler, params string[] cmds)
        {
            return OnExecute(handler, Policy, cmds.Length, cmds);
        }

        public iResponse<T> OnExecute<T>(AnalyseReturnValueHandler<T> handler, iPolicy policy, params string[] cmds)
        {
            return OnExecute(handler, policy, cmds.Length, cmds);
        }

        /// <summary>
        /// Sends the commands and hands their reply lines (at least expectedReplyCount) to handler.
        /// </summary>
        public iResponse<T> OnExecute<T>(AnalyseReturnValueHandler<T> handler, int expectedReplyCount, params string[] cmds)
        {
            return OnExecute(handler, Policy, expectedReplyCount, cmds);
        }

        public iResponse<T> OnExecute<T>(Func<string[], T> analyse, params string[] cmds)
        {
            return OnExecute(analyse, cmds.Length, cmds);
        }

        /// <summary>
        /// As the handler form; an exception of analyse counts as a reply that does not parse.
        /// </summary>
        public iResponse<T> OnExecute<T>(Func<string[], T> analyse, int expectedReplyCount, params string[] cmds)
        {
            return OnExecute(ToHandler(analyse), Policy, expectedReplyCount, cmds);
        }

        /// <summary>
        /// The one-string parser form: analyse gets the reply lines joined by ','.
        /// </summary>
        public iResponse<T> OnExecute<T>(Func<string, T> analyse, params string[] cmds)
        {
            return OnExecute(analyse, Policy, cmds.Length, cmds);
        }

        public iResponse<T> OnExecute<T>(Func<string, T> analyse, iPolicy policy, params string[] cmds)
        {
            return OnExecute(analyse, policy, cmds.Length, cmds);
        }

        public iResponse<T> OnExecute<T>(Func<string, T> analyse, iPolicy policy, int expectedReplyCount, params string[] cmds)
        {
            return OnExecute(ToHandler<T>(returnValue => analyse(string.Join(",", returnValue))), policy, expectedReplyCount, cmds);
        }

        protected static AnalyseReturnValueHandler<T> ToHandler<T>(Func<string[], T> analyse)
        {
            return (string[] returnValue, out T result) =>
            {
                try
                {
                    result = analyse(returnValue);
                    return true;
                }
                catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException || ex is OverflowException || ex is InvalidCastException)
                {
                    result = default(T);
                    return false;
                }
            };
        }

        /// <summary>
        /// Sends set commands and checks that their replies confirm parameter.
        /// </summary>
        public iResponse OnExecute<T>(AnalyseReturnValueHandler_Check<T> check, T parameter, params string[] cmds)
        {
            iResponse<bool> response = OnExecute<bool>((string[] returnValue, out bool result) =>
            {
                result = check(returnValue, parameter);
                return true;
            }, Policy, cmds.Length, cmds);
            if (response.IsCorrect && !response.Result)
                return new iResponse(response.Content, iErrorCode.Fault3002);
            return new iResponse(response.Content, response.ErrorCode);
        }

        public iResponse<T> OnExecute<T>(AnalyseReturnValueHandler<T> handler, iPolicy policy, int expectedReplyCount, params string[] cmds)
        {
            return OnExecute(handler, policy, expectedReplyCount, true, cmds);
        }

        /// <summary>
        /// awaitReply: every command is a query (a reply parser waits for its reply); else only the commands that
        /// read as queries are.
        /// </summary>
        private iResponse<T> OnExecute<T>(AnalyseReturnValueHandler<T> handler, iPolicy policy, int expectedReplyCount, bool awaitReply, string[] cmds)
        {
            lock (ExecuteLock)
            {
                List<iResult> results = new List<iResult>();
                iErrorCode error = iErrorCode.Fault2001;
                for (int attempt = 0; attempt <= RetryCount; attempt++)
                {
                    if (attempt > 0)
                        Thread.Sleep(RetryTimeSpan);
                    List<string> replies = new List<string>();
                    bool received = true;
                    foreach (string cmd in cmds)
                    {
                        iResult result = Execute(policy, cmd, awaitReply || IsQuery(cmd));
                        results.Add(result);
                        if (!result.IsCorrect)
                        {
                            received = false;
                            break;
                        }
                        replies.AddRange(SplitLines(result.GetResultString(), policy));
                    }
                    if (!received || replies.Count < expectedReplyCount)
                    {
                        error = iErrorCode.Fault2001;
                        continue;
                    }
                    T value;
                    if (handler(replies.ToArray(), out value))
                        return new iResponse<T>(results, value);
                    error = iErrorCode.Fault3001;
                }
                return new iResponse<T>(results, error);
            }
        }

        #endregion

        #region OnExecuteCheckError

        public iResponse OnExecuteCheckError(params string[] cmds)
        {
            return OnExecuteCheckError(Policy, cmds);
        }

        /// <summary>
        /// Sends each command, then asks the device's error queue; the first error the device reports
        /// ends the call with that code ("&lt;code&gt;", its message as description).
        /// </summary>
        public iResponse OnExecuteCheckError(iPolicy policy, params string[] cmds)
        {
            lock (ExecuteLock)
            {
                List<iResult> results = new List<iResult>();
                iErrorCode error = iErrorCode.Fault2001;
                for (int attempt = 0; attempt <= RetryCount; attempt++)
                {
                    if (attempt > 0)
                        Thread.Sleep(RetryTimeSpan);
                    error = iErrorCode.None;
                    foreach (string cmd in cmds)
                    {
                        iResult sent = Execute(policy, cmd);
                        results.Add(sent);
                        if (IsSupportECHO && !sent.IsCorrect)
                        {
                            error = iErrorCode.Fault2001;
                            break;
                        }
                        iResult check = Execute(policy, ErrorQuery);
                        results.Add(check);
                        if (!check.IsCorrect)
                        {
                            error = iErrorCode.Fault2001;
                            break;
                        }
                        error = ParseDeviceError(check.GetResultString());
                        if (error != iErrorCode.None)
                            return new iResponse(results, false, error);
                    }
                    if (error == iErrorCode.None)
                        return new iResponse(results);
                }
                return new iResponse(results, false, error);
            }
        }

        /// <summary>
        /// "&lt;code&gt;,\"&lt;message&gt;\"": None for code 0, else the device's code; Fault3001 when it does not parse.
        /// </summary>
        private static iErrorCode ParseDeviceError(string reply)
        {
            string[] fields = reply.Split(new char[] { ',' }, 2);
            int code;
            if (!int.TryParse(fields[0].Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out code))
                return iErrorCode.Fault3001;
            if (code == 0)
                return iErrorCode.None;
            return new iErrorCode(code.ToString(System.Globalization.CultureInfo.InvariantCulture), fields.Length > 1 ? fields[1].Trim().Trim('"') : string.Empty);
        }

        #endregion

        #region Common reply parsers

        /// <summary>"1" on line, "0" off line.</summary>
        protected bool AnalyseOnOff(string[] returnValue, out OnOFFLineState result)
        {
            result = returnValue[0] == "1" ? OnOFFLineState.Online : returnValue[0] == "0" ? OnOFFLineState.Offline : OnOFFLineState.unknown;
            return result != OnOFFLineState.unknown;
        }

        /// <summary>"1" open, "0" closed.</summary>
        protected bool AnalyseOpenColse(string[] returnValue, out OpenCloseState result)
        {
            result = returnValue[0] == "1" ? OpenCloseState.Open : returnValue[0] == "0" ? OpenCloseState.Close : OpenCloseState.Unknown;
            return result != OpenCloseState.Unknown;
        }

        #endregion
    }
}
