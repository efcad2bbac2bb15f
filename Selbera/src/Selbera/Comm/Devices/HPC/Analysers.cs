/*
 * Turns the HPC's reply strings into task, result, data logger, leak test and settings objects.
 * Each public parser reads only the first element of the reply array, so callers must pass at
 * least one element. Protobuf records go through FromProto and float blocks through FromFloats,
 * while the other parsers split text fields by hand. Every parser reports success as its return
 * value and, when it returns false, leaves a default, empty or partly filled result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.DataLogger;
using Selbera.Comm.Devices.HPCTask;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// Parsers of the HPC's record replies (reply formats: stubs/devices/README.md, "HPC"). Records travel as
    /// protobuf: "&lt;base64&gt;,&lt;CRC-16/CCITT (start 0) of the bytes, decimal&gt;"; float blocks as Base64 of
    /// little-endian singles; lists of flags or names as comma-separated fields.
    /// </summary>
    public static class Analysers
    {
        /// <summary>
        /// Takes the first comma field as Base64 and the second as the decimal checksum; any fields
        /// past the second are ignored. It fails on fewer than two fields (an empty reply splits
        /// into one), on bad Base64, or on a checksum that will not parse or differs from SumCcitt
        /// over the decoded bytes. Deserialization runs only after all these checks pass. The final
        /// null check can only fail for a reference type.
        /// </summary>
        private static bool FromProto<T>(string reply, out T result)
        {
            result = default(T);
            string[] fields = reply.Split(',');
            if (fields.Length < 2)
                return false;
            byte[] bytes;
            int crc;
            try
            {
                bytes = Convert.FromBase64String(fields[0]);
            }
            catch (FormatException)
            {
                return false;
            }
            if (!int.TryParse(fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out crc)
                || new CRCEntity(CRCCoding.CCITT).SumCcitt(bytes) != crc)
                return false;
            using (MemoryStream stream = new MemoryStream(bytes))
                result = ProtoBuf.Serializer.Deserialize<T>(stream);
            return result != null;
        }

        /// <summary>
        /// The result starts as an empty array, so a failure never leaves it null. An empty reply
        /// decodes to zero bytes and succeeds with no values, while a byte count not divisible by
        /// four fails. Example: 12 decoded bytes give three floats, read at offsets 0, 4 and 8.
        /// </summary>
        private static bool FromFloats(string reply, out float[] result)
        {
            result = new float[0];
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(reply);
            }
            catch (FormatException)
            {
                return false;
            }
            if (bytes.Length % 4 != 0)
                return false;
            result = new float[bytes.Length / 4];
            for (int i = 0; i < result.Length; i++)
                result[i] = BitConverter.ToSingle(bytes, i * 4);
            return true;
        }

        public static bool MakeTaskBriefInfoFromHpc(string[] returnValue, out List<DITaskHeader> result)
        {
            return FromProto(returnValue[0], out result);
        }

        public static bool MakeTaskInstrument(string[] returnValue, out DIInstrument result)
        {
            return FromProto(returnValue[0], out result);
        }

        /// <summary>
        /// Text, not protobuf (DIInstrumentBriefInfo has no contract): "&lt;name&gt;,&lt;guid&gt;,&lt;category&gt;" per
        /// instrument, ';'-separated; an empty reply is an empty list.
        /// </summary>
        public static bool MakeTaskInstrumentBriefInfoHandler(string[] returnValue, out List<DIInstrumentBriefInfo> result)
        {
            result = new List<DIInstrumentBriefInfo>();
            int category;
            Guid id;
            // Empty entries are dropped, so an empty reply or a trailing ';' adds nothing. A
            // malformed entry stops the parse, leaving the entries before it already in the list.
            foreach (string entry in returnValue[0].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = entry.Split(',');
                // Fields are not trimmed. The guid is parsed only to check it, and the instrument
                // keeps the text of fields[1]. The category number is cast to InstrumentCategory
                // as it stands.
                if (fields.Length != 3 || !Guid.TryParse(fields[1], out id)
                    || !int.TryParse(fields[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out category))
                    return false;
                result.Add(new DIInstrumentBriefInfo(fields[0], fields[1], (InstrumentCategory)category));
            }
            return true;
        }

        public static bool MakeTaskResultInfoHeader(string[] returnValue, out List<DITestResultInfoHeader> result)
        {
            return FromProto(returnValue[0], out result);
        }

        /// <summary>
        /// Text, not protobuf (DIResultBriefInfo has no contract): "&lt;result guid&gt;,&lt;instrument guid&gt;" per
        /// result, ';'-separated; an empty reply is an empty list.
        /// </summary>
        public static bool MakeTaskResultBriefInfo(string[] returnValue, out List<DIResultBriefInfo> result)
        {
            result = new List<DIResultBriefInfo>();
            Guid resultId, instrumentId;
            foreach (string entry in returnValue[0].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = entry.Split(',');
                // Each entry needs exactly two fields, both valid guids; anything else ends the
                // parse with false.
                if (fields.Length != 2 || !Guid.TryParse(fields[0], out resultId) || !Guid.TryParse(fields[1], out instrumentId))
                    return false;
                result.Add(new DIResultBriefInfo(resultId, instrumentId));
            }
            return true;
        }

        public static bool MakeTaskResult(string[] returnValue, out DITestResultInfo result)
        {
            return FromProto(returnValue[0], out result);
        }

        public static bool MakeTaskResultInfo(string[] returnValue, out DITestResultInfo result)
        {
            return FromProto(returnValue[0], out result);
        }

        public static bool MakeDataLoggerBriefInfoFromHPC(string[] returnValue, out List<LoggerSqliteBriefInfo> result)
        {
            return FromProto(returnValue[0], out result);
        }

        public static bool MakeLogerInfoFromHPC(string[] returnValue, out LoggerInfo result)
        {
            return FromProto(returnValue[0], out result);
        }

        public static bool MakeStatisticsDataToSave(string[] returnValue, out StatisticsDataToSave result)
        {
            return FromProto(returnValue[0], out result);
        }

        public static bool GetLeakTaskHeaders(string[] returnValue, out List<LeakTestInfoHeader> result)
        {
            return FromProto(returnValue[0], out result);
        }

        public static bool GetLeakTaskResultHeader(string[] returnValue, out LeakTestInfo result)
        {
            return FromProto(returnValue[0], out result);
        }

        public static bool MakeDataLoggerData(string[] returnValue, out float[] result)
        {
            return FromFloats(returnValue[0], out result);
        }

        public static bool GetFloats(string[] returnValue, out float[] result)
        {
            return FromFloats(returnValue[0], out result);
        }

        /// <summary>"0"/"1" a feature.</summary>
        public static bool MakeFunctionState(string[] returnValue, out List<bool> result)
        {
            result = new List<bool>();
            // Fields must be exactly "1" or "0", without spaces: "1,0,1" gives true, false, true.
            // An empty reply splits into one empty field and fails.
            foreach (string field in returnValue[0].Split(','))
            {
                if (field == "1")
                    result.Add(true);
                else if (field == "0")
                    result.Add(false);
                else
                    return false;
            }
            return true;
        }

        /// <summary>"InProgress", "Completed" or "Exception".</summary>
        public static bool MakeTestState(string[] returnValue, out TestState result)
        {
            // Case is ignored and surrounding spaces are trimmed. A reply that parses to UnKnown
            // counts as a failure.
            return Enum.TryParse(returnValue[0].Trim(), true, out result) && result != TestState.UnKnown;
        }

        public static bool MakeDouble(string[] returnValue, out double result)
        {
            // Uses the invariant culture, so '.' is the decimal point; a sign, an exponent and
            // surrounding spaces are accepted, e.g. "1.5E3" gives 1500.
            return double.TryParse(returnValue[0], NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        }

        /// <summary>The comma-separated date fields.</summary>
        public static bool MakeCalDate(string[] returnValue, out string[] result)
        {
            result = returnValue[0].Split(',');
            // Only the first field is checked: an empty reply, or one starting with a comma,
            // fails. The fields are not checked as dates.
            return result.Length > 0 && result[0].Length > 0;
        }

        /// <summary>The logo names, comma-separated ("TelveriaPictrue", "ConSTPictrue").</summary>
        public static bool MakeLogosModelList(string[] returnValue, out List<Data.StartupLogosModel> result)
        {
            result = new List<Data.StartupLogosModel>();
            foreach (string field in returnValue[0].Split(','))
            {
                Data.StartupLogosModel logo;
                // Each name is trimmed and matched ignoring case. An empty reply gives one empty
                // field, which fails.
                if (!Enum.TryParse(field.Trim(), true, out logo))
                    return false;
                result.Add(logo);
            }
            return true;
        }
    }
}
