using System;
using System.Text;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.ConST;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The ConST exchanges of the APC code besides ConSTBaseDevice.Execute, and the
    /// reading of a ConST reply "&lt;address&gt;:F:&lt;CMD&gt;:&lt;field&gt;:&lt;field&gt;..." (a device error:
    /// "&lt;address&gt;:E:&lt;CMD&gt;:&lt;code&gt;", turned into an error code by GetDeviceErrorCode).
    /// </summary>
    public partial class APCBase
    {
        private Encoding ConSTEncoding
        {
            get { return CommInstance.Settings != null && CommInstance.Settings.Encoding != null ? CommInstance.Settings.Encoding : Encoding.ASCII; }
        }

        /// <summary>
        /// One ConST exchange with the module at the given address (e.g. 129 the high-pressure module).
        /// </summary>
        public iResult Execute(int address, RWMark mark, string command, char[] postfix, params string[] args)
        {
            iConSTCommand text = new iConSTCommand(Prefix, address, mark, command, postfix, ConSTEncoding,
                args.Length == 0 ? null : args);
            return CommInstance.Execute(text, Policy);
        }

        /// <summary>
        /// The data field at splitterNum of the reply to command, which must have at least minReplyChars
        /// fields.
        /// </summary>
        public bool AnalyseResult(out string data, out iErrorCode errorCode, iResult result, string command, int minReplyChars, int splitterNum)
        {
            string[] values;
            bool ok = AnalyseResult(out values, out errorCode, result, command, minReplyChars, splitterNum, 1);
            data = ok ? values[0] : string.Empty;
            return ok;
        }

        /// <summary>
        /// symbolPosIndex data fields from splitterNum on of the reply to command, which must have at least
        /// minReplyChars fields. No reply, or a reply with fewer fields, gives Fault2001; a reply to
        /// another command Fault3002; a device error the device's code.
        /// </summary>
        public bool AnalyseResult(out string[] data, out iErrorCode errorCode, iResult result, string command, int minReplyChars, int splitterNum, int symbolPosIndex)
        {
            data = new string[0];
            if (result == null || !result.IsCorrect)
            {
                errorCode = iErrorCode.Fault2001;
                return false;
            }
            string[] fields = result.GetResultString().Trim('\0', '\r', '\n', ' ').Split(':');
            string header = command.Split(':')[0];
            if (fields.Length >= 4 && fields[1] == "E" && fields[2] == header)
            {
                errorCode = GetDeviceErrorCode(fields[3]);
                return false;
            }
            if (fields.Length < 3 || fields[1] != "F" || fields[2] != header)
            {
                errorCode = iErrorCode.Fault3002;
                return false;
            }
            if (fields.Length < minReplyChars || fields.Length < splitterNum + symbolPosIndex)
            {
                errorCode = iErrorCode.Fault2001;
                return false;
            }
            data = new string[symbolPosIndex];
            Array.Copy(fields, splitterNum, data, 0, symbolPosIndex);
            errorCode = iErrorCode.None;
            return true;
        }
    }
}
