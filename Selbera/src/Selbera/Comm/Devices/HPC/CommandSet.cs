/*
 * Builds the HPC's task and display command strings. Fixed queries are constants, and the others
 * append their arguments after a space, writing instrument types as invariant-culture integers.
 */
using System;
using System.Globalization;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The HPC's task and display-template commands (reply formats: stubs/devices/README.md, "HPC").
    /// </summary>
    public static class CommandSet
    {
        public const string QueryWorkingInstrument = "TASK:INSTrument:WORKing?";
        public const string QueryWorkingInstrumentNew = "TASK:INSTrument:WORKing:NEW?";
        public const string QueryInstrumentList = "TASK:INSTrument:LIST?";
        public const string QueryTestResultHeaders = "TASK:RESult:HEADer?";
        public const string QueryTestResultInfo = "TASK:RESult:INFO?";

        /// <summary>
        /// The index text is appended as given, with no check or formatting.
        /// </summary>
        public static string QueryResultDetailsByIndex(string index)
        {
            return "TASK:RESult:DETail? " + index;
        }

        /// <summary>format: ",&lt;field&gt;,&lt;option&gt;" pairs.</summary>
        public static string ModifyK5_DispFormat(ushort instrumentType, string format)
        {
            // format is appended with no separator, so it must begin with its own comma: type 3
            // and ",1,2" give "TASK:DISPlay:FORMat 3,1,2".
            return "TASK:DISPlay:FORMat " + instrumentType.ToString(CultureInfo.InvariantCulture) + format;
        }

        public static string ModifyK5_DispFormatCompatibility(ushort instrumentType, string format)
        {
            // Follows the same argument rule as ModifyK5_DispFormat; only the command header
            // differs.
            return "TASK:DISPlay:FORMat:COMPatible " + instrumentType.ToString(CultureInfo.InvariantCulture) + format;
        }

        public static string QueryK5_DispFormatByInstrumentType(ushort instrumentType)
        {
            return "TASK:DISPlay:FORMat? " + instrumentType.ToString(CultureInfo.InvariantCulture);
        }

        public static string QueryDisplayByInstrumentType(ushort instrumentType)
        {
            return "TASK:DISPlay? " + instrumentType.ToString(CultureInfo.InvariantCulture);
        }
    }
}
