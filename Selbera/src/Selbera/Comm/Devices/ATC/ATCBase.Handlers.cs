using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Devices.ATC.Data;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The reply parsers of ATCBase take the reply as one text (the ATC's own handler shapes); these
    /// overloads hand them to the framework's OnExecute.
    /// </summary>
    public partial class ATCBase
    {
        /// <summary>
        /// Parses the reply text (the reply lines of the exchange joined by ','); null or an
        /// exception means the reply does not parse.
        /// </summary>
        public delegate T AnalyseReturnValueHandler<T>(string returnValue);

        /// <summary>
        /// Checks the reply lines of a set command; false means the device did not confirm it.
        /// </summary>
        public delegate bool AnalyseReturnValueHandler(string[] returnValue);

        public iResponse<T> OnExecute<T>(AnalyseReturnValueHandler<T> handler, params string[] cmds)
        {
            return OnExecute(handler, Policy, cmds);
        }

        public iResponse<T> OnExecute<T>(AnalyseReturnValueHandler<T> handler, iPolicy policy, params string[] cmds)
        {
            return ExecuteReplies(Adapt(returnValue => handler(string.Join(",", returnValue))), policy, cmds.Length, cmds);
        }

        public iResponse<T> OnExecute<T>(AnalyseReturnValueHandler<T> handler, int expectedReplyCount, params string[] cmds)
        {
            return OnExecute(handler, Policy, expectedReplyCount, cmds);
        }

        public iResponse<T> OnExecute<T>(AnalyseReturnValueHandler<T> handler, iPolicy policy, int expectedReplyCount, params string[] cmds)
        {
            return ExecuteReplies(Adapt(returnValue => handler(string.Join(",", returnValue))), policy, expectedReplyCount, cmds);
        }

        /// <summary>
        /// The parser gets the reply as an iPortResult: one item per comma-separated field.
        /// </summary>
        public iResponse<T> OnExecute<T>(Func<iPortResult, T> analyse, params string[] cmds)
        {
            return ExecuteReplies(Adapt(returnValue => analyse(new iPortResult(returnValue))), Policy, cmds.Length, cmds);
        }

        /// <summary>
        /// The same for a value parser that answers null when the reply does not parse.
        /// </summary>
        public iResponse<T> OnExecute<T>(Func<iPortResult, T?> analyse, params string[] cmds) where T : struct
        {
            return ExecuteReplies(Adapt<T>(returnValue => analyse(new iPortResult(returnValue)).Value), Policy, cmds.Length, cmds);
        }

        public iResponse OnExecute(AnalyseReturnValueHandler check, params string[] cmds)
        {
            iResponse<bool> response = ExecuteReplies<bool>((string[] returnValue, out bool result) =>
            {
                result = check(returnValue);
                return true;
            }, Policy, cmds.Length, cmds);
            if (response.IsCorrect && !response.Result)
                return new iResponse(response.Content, iErrorCode.Fault3002);
            return new iResponse(response.Content, response.IsCorrect, response.ErrorCode);
        }

        /// <summary>
        /// A parser always awaits the reply. The framework reads replies only to commands with '?';
        /// ATC queries without one (the CPPI tunnels DIAGnostic:ElECtricity:COMMand and
        /// DIAGnostic:CONTroller:COMMand) are read here, the rest go through the framework's OnExecute.
        /// </summary>
        private iResponse<T> ExecuteReplies<T>(Selbera.Comm.Devices.AnalyseReturnValueHandler<T> handler, iPolicy policy, int expectedReplyCount, string[] cmds)
        {
            if (cmds.All(cmd => cmd.IndexOf('?') >= 0))
                return base.OnExecute<T>(handler, policy, expectedReplyCount, cmds);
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
                        iResult result = ExchangeReply(policy, cmd);
                        results.Add(result);
                        if (!result.IsCorrect)
                        {
                            received = false;
                            break;
                        }
                        replies.AddRange(ReplyLines(result.GetResultString()));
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

        /// <summary>
        /// One exchange that awaits the reply; with IsSupportECHO the echoed command line is taken off.
        /// </summary>
        private iResult ExchangeReply(iPolicy policy, string cmd)
        {
            if (cmd.IndexOf('?') >= 0)
                return Execute(policy, cmd);
            Encoding encoding = CommInstance.Settings != null && CommInstance.Settings.Encoding != null ? CommInstance.Settings.Encoding : Encoding.ASCII;
            iTextCommand text = new iTextCommand(cmd, CmdPostfixs, encoding);
            iResult result = CommInstance.Execute(text, policy);
            if (!IsSupportECHO || !result.IsCorrect)
                return result;
            List<string> lines = ReplyLines(result.GetResultString());
            if (lines.Count > 0 && lines[0].Trim() == cmd.Trim())
                lines.RemoveAt(0);
            if (lines.Count == 0)
            {
                iResult rest = CommInstance.ExecuteScalar(policy);
                return new iResult(CommInstance, text, policy, rest.IsCorrect ? rest.Data : null);
            }
            string postfix = new string(CmdPostfixs);
            return new iResult(CommInstance, text, policy, encoding.GetBytes(string.Join(postfix, lines) + postfix));
        }

        private List<string> ReplyLines(string text)
        {
            return text.Split(CmdPostfixs).Select(line => line.Trim('\r')).Where(line => line.Length > 0).ToList();
        }

        private static Selbera.Comm.Devices.AnalyseReturnValueHandler<T> Adapt<T>(Func<string[], T> parse)
        {
            return (string[] returnValue, out T result) =>
            {
                try
                {
                    result = parse(returnValue);
                    return result != null;
                }
                catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException || ex is OverflowException || ex is InvalidCastException || ex is InvalidOperationException)
                {
                    result = default(T);
                    return false;
                }
            };
        }
    }
}
