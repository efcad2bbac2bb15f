using System;
using System.Collections.Generic;
using Selbera.Comm.Commander;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The outcome of a device call: the raw exchanges (Content), whether the call succeeded, and its
    /// error code (iErrorCode.None when it did).
    /// </summary>
    public class iResponse
    {
        public iResponse()
            : this(new List<iResult>())
        {
        }

        /// <summary>A successful call with these exchanges.</summary>
        public iResponse(List<iResult> content)
            : this(content, true, iErrorCode.None)
        {
        }

        /// <summary>Successful when the code is None (or empty).</summary>
        public iResponse(List<iResult> content, iErrorCode errorCode)
            : this(content, errorCode == null || errorCode.IsEmpty() || errorCode == iErrorCode.None, errorCode)
        {
        }

        public iResponse(List<iResult> content, bool isCorrect, iErrorCode errorCode)
        {
            Content = content ?? new List<iResult>();
            IsCorrect = isCorrect;
            ErrorCode = errorCode ?? iErrorCode.Empty;
        }

        public bool IsCorrect { get; set; }
        public List<iResult> Content { get; set; }
        public iErrorCode ErrorCode { get; set; }

        /// <summary>What the call did, for a log: its error code and each exchange's request and reply.</summary>
        public string GetContent()
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            text.AppendFormat("{0} {1}", ErrorCode.Code, ErrorCode.Description);
            foreach (iResult result in Content)
                text.AppendFormat("; {0} -> {1}", result.Command is iTextCommand ? ((iTextCommand)result.Command).Text.Trim('\0', '\n') : "(binary)", result.IsCorrect ? result.GetResultString().Trim('\0', '\n', '\r') : "(none)");
            return text.ToString();
        }
    }

    /// <summary>
    /// An iResponse with the value the call read.
    /// </summary>
    public class iResponse<T> : iResponse
    {
        public iResponse()
        {
        }

        /// <summary>A successful call that read result.</summary>
        public iResponse(List<iResult> content, T result)
            : base(content)
        {
            Result = result;
        }

        public iResponse(List<iResult> content, iErrorCode errorCode)
            : base(content, errorCode)
        {
        }

        public iResponse(List<iResult> content, iErrorCode errorCode, T result)
            : base(content, errorCode)
        {
            Result = result;
        }

        public iResponse(List<iResult> content, bool isCorrect, iErrorCode errorCode, T result)
            : base(content, isCorrect, errorCode)
        {
            Result = result;
        }

        public T Result { get; set; }
    }

    /// <summary>
    /// Parses the replies of a text exchange (returnValue[i] answers the i-th command) into result;
    /// false when they do not parse.
    /// </summary>
    public delegate bool AnalyseReturnValueHandler<T>(string[] returnValue, out T result);

    /// <summary>
    /// Parses the payload of a binary (CPPI) reply into result; false when it does not parse.
    /// </summary>
    public delegate bool AnalyseReturnValueHandler_Byte<T>(byte[] returnValue, out T result);

    /// <summary>
    /// Checks that the replies of a set command confirm the parameter that was set.
    /// </summary>
    public delegate bool AnalyseReturnValueHandler_Check<T>(string[] returnValue, T parameter);
}
