using System;
using System.Collections.Generic;
using System.Globalization;
using Selbera.Comm.Commander;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The LANTAFEN's status-register helpers that OnExecuteCheckError2 uses, written from that caller:
    /// *CLS, the ESR query that clears the event register, sending several set commands, and the error query.
    /// </summary>
    public partial class LANTAFENBase
    {
        /// <summary>
        /// *CLS: clears the status byte and the error queue.
        /// </summary>
        public iResponse CLS()
        {
            return new iResponse(new List<iResult>() { ExetuteNonQuery("*CLS") });
        }

        /// <summary>
        /// *ESR?: reads (and so clears) the standard event status register.
        /// </summary>
        public iResult ExecuteScalar()
        {
            return Execute(Policy, "*ESR?");
        }

        /// <summary>
        /// Sends the commands one after another without awaiting replies; the result of the last one.
        /// </summary>
        public iResult ExetuteNonQuery(params string[] commands)
        {
            iResult result = new iResult();
            foreach (string command in commands)
                result = ExetuteNonQuery(command);
            return result;
        }

        /// <summary>
        /// The error query (reply "&lt;code&gt;,\"&lt;message&gt;\""): correct when the device reports no error,
        /// else not correct with the device's code.
        /// </summary>
        public iResponse ERR(iPolicy policy)
        {
            iResult result = Execute(policy, ErrorQuery);
            List<iResult> results = new List<iResult>() { result };
            if (!result.IsCorrect)
                return new iResponse(results, false, iErrorCode.Fault2001);
            string[] fields = result.GetResultString().Split(new char[] { ',' }, 2);
            int code;
            if (!int.TryParse(fields[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
                return new iResponse(results, false, iErrorCode.Fault3001);
            if (code == 0)
                return new iResponse(results);
            return new iResponse(results, false, new iErrorCode(code.ToString(CultureInfo.InvariantCulture), fields.Length > 1 ? fields[1].Trim().Trim('"') : string.Empty));
        }
    }
}
