using System;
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
        /// The framework's exchange: a command handed to a parser awaits its reply, with or without '?'
        /// (the CPPI tunnels DIAGnostic:ElECtricity:COMMand and DIAGnostic:CONTroller:COMMand).
        /// </summary>
        private iResponse<T> ExecuteReplies<T>(Selbera.Comm.Devices.AnalyseReturnValueHandler<T> handler, iPolicy policy, int expectedReplyCount, string[] cmds)
        {
            return base.OnExecute<T>(handler, policy, expectedReplyCount, cmds);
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
