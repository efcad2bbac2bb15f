// The DPC2 and DDT documenting calibrators (006 iDPC2), written from their callers: identity and the data
// manager (file counts, file lists, a file's data and image parts, deletes), SCPI text lines with echo.
// Commands and replies: stubs/devices/README.md, section DPC2.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using ProtoBuf;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.DPC2;
using DataConverter = Selbera.Domain.DataProcessing.DataConverter;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// Each query here sends one SCPI text line and turns the reply into a value with ToInt32,
    /// ParseJson or ParseProto. A file is read in two steps: first its length, then Base64 blocks
    /// until that length is reached.
    /// </summary>
    public class DPC2Base : SCPI_ECHO_BaseDevice
    {
        /// <summary>Bytes asked for by one data read of GetDataManagerImage and the Get...Datas methods.</summary>
        private const int ReadBlock = 10240;

        public DPC2Base(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
            IsSupportECHO = true;
        }

        public DPC2Base(ICommClient commInstance)
            : base(commInstance)
        {
            IsSupportECHO = true;
        }

        #region 设备信息

        public iResponse<string> GetDevType()
        {
            return OnExecute("DIAGnostic:MODel?");
        }

        public iResponse<DeviceModel> GetDeviceModel()
        {
            // The numeric ID is cast to DeviceModel without a range check, so an unnamed number
            // still yields an enum value.
            return OnExecute<DeviceModel>((string s) => (DeviceModel)ToInt32(s), "DIAGnostic:MODel:ID?");
        }

        public iResponse<iVersion> GetiVersion()
        {
            return OnExecute<iVersion>(iVersion.Parse, "DIAGnostic:VERSion?");
        }

        public override string GetSN()
        {
            iResponse<string> res = OnExecute("DIAGnostic:IDN?");
            // A failed query clears SN to empty; the previous value is not kept.
            SN = res.IsCorrect ? res.Result : string.Empty;
            return SN;
        }

        #endregion

        #region 数据管理

        public iResponse<int> GetFileCount(DataManagerType managerType)
        {
            // The manager type goes out as its enum number, not its name.
            return OnExecute<int>(ToInt32, string.Format("DATamanager:COUNt? {0}", (int)managerType));
        }

        public iResponse<int> GetFileDataLength(DataManagerType managerType, FileType fileType, string fileGuid)
        {
            // fileGuid is placed in the command as given, with no quoting.
            return OnExecute<int>(ToInt32, string.Format("DATamanager:LENGth? {0},{1},{2}", (int)managerType, (int)fileType, fileGuid));
        }

        /// <summary>The Base64 of length bytes of the file's part from start.</summary>
        public iResponse<string> GetFileData(DataManagerType managerType, FileType fileType, string fileGuid, int start, int length)
        {
            return OnExecute(string.Format("DATamanager:DATa? {0},{1},{2},{3},{4}", (int)managerType, (int)fileType, fileGuid, start, length));
        }

        public iResponse DeleteFile(DataManagerType managerType, string fileGuid)
        {
            return OnExecuteCheckError(string.Format("DATamanager:DELete {0},{1}", (int)managerType, fileGuid));
        }

        public iResponse<bool> DeleteAllFile(DataManagerType managerType)
        {
            iResponse res = OnExecuteCheckError(string.Format("DATamanager:DELete:ALL {0}", (int)managerType));
            // The bool result simply mirrors IsCorrect.
            return new iResponse<bool>(res.Content, res.IsCorrect, res.ErrorCode, res.IsCorrect);
        }

        public iResponse<List<DataLoggerFileInfo>> GetDataLoggerInfos(int startIndex, int readCount)
        {
            return GetFileInfos<DataLoggerFileInfo>(DataManagerType.DataLoggerData, startIndex, readCount);
        }

        public iResponse<List<LeakTestFileInfo>> GetLeakTestInfos(int startIndex, int readCount)
        {
            return GetFileInfos<LeakTestFileInfo>(DataManagerType.LeakData, startIndex, readCount);
        }

        public iResponse<List<SnapShotFileInfo>> GetSnapShotInfos(int startIndex, int readCount)
        {
            return GetFileInfos<SnapShotFileInfo>(DataManagerType.SnapshotData, startIndex, readCount);
        }

        public iResponse<List<PSVTestFileInfo>> GetPSVTestInfos(int startIndex, int readCount)
        {
            return GetFileInfos<PSVTestFileInfo>(DataManagerType.PSVTestData, startIndex, readCount);
        }

        private iResponse<List<T>> GetFileInfos<T>(DataManagerType managerType, int startIndex, int readCount)
        {
            // startIndex and readCount pass straight through, and the reply must be a JSON array
            // for ParseJson to succeed.
            return OnExecute<List<T>>(ParseJson<List<T>>, string.Format("DATamanager:INFo? {0},{1},{2}", (int)managerType, startIndex, readCount));
        }

        #endregion

        #region 数据回读

        /// <summary>The data logger file's records: the first header column names the time, the others are
        /// "name", "name range+unit" (e.g. "P1 (0-100)kPa") or "name range unit".</summary>
        public DataLoggerStruct GetDataLoggerDatas(DataLoggerFileInfo fileInfo)
        {
            JsonLoggerInfo info = fileInfo.JsonLoggerInfo;
            DataLoggerStruct data = new DataLoggerStruct { DataLoggerFileInfo = fileInfo, DataLoggerHeader = new List<DataLoggerHeader>(), DataLoggerFileData = new List<DataLoggerFileData>() };
            // When DecimalSymbolIndex is "44", the part is read as UTF-16 with tab-separated
            // fields and decimal-comma values; otherwise it is UTF-8 with commas.
            List<string[]> rows = ReadRecords(DataManagerType.DataLoggerData, info.Guid, info.DecimalSymbolIndex == "44", info.ActualCount);
            if (rows.Count == 0)
                return data;
            // The first column is always kept whole as the time header. "P1 (0-100)kPa" splits
            // into two words, giving range "(0-100)" and unit "kPa". "P1 (0-100) kPa" gives the
            // same three parts from three words. Any other shape adds no header.
            foreach (string column in rows[0])
            {
                string[] words = column.Split(' ');
                if (data.DataLoggerHeader.Count == 0 || words.Length == 1)
                    data.DataLoggerHeader.Add(new DataLoggerHeader { HeaderText = data.DataLoggerHeader.Count == 0 ? column : words[0] });
                else if (words.Length == 2 && words[1].IndexOf(')') >= 0)
                    data.DataLoggerHeader.Add(new DataLoggerHeader { HeaderText = words[0], HeaderRange = words[1].Substring(0, words[1].IndexOf(')') + 1), HeaderUnit = words[1].Substring(words[1].IndexOf(')') + 1) });
                else if (words.Length == 3)
                    data.DataLoggerHeader.Add(new DataLoggerHeader { HeaderText = words[0], HeaderRange = words[1], HeaderUnit = words[2] });
            }
            // DataLoggerHeader.Count includes the time column, so each record yields Count - 1
            // values.
            foreach (string[] row in rows.Skip(1))
                data.DataLoggerFileData.Add(new DataLoggerFileData { ChannelTime = row[0], ChnnelDatas = ToValues(row, data.DataLoggerHeader.Count, info.DecimalSymbolIndex == "44") });
            return data;
        }

        public LeakTestStruct GetLeakTestDatas(LeakTestFileInfo fileInfo)
        {
            LeakTestStruct data = new LeakTestStruct { LeakTestFileInfo = fileInfo, LeakTestDatas = new List<LeakTestData>() };
            bool unicode = fileInfo.DecimalSymbolIndex == "44";
            List<string[]> rows = ReadRecords(DataManagerType.LeakData, fileInfo.Guid, unicode, fileInfo.ActualCount);
            if (rows.Count == 0)
                return data;
            data.LeakTestHeader.LeakHeaders = rows[0].ToList();
            // The number of values follows the header line's field count, not the record's own
            // length.
            foreach (string[] row in rows.Skip(1))
                data.LeakTestDatas.Add(new LeakTestData { ChannelTime = row[0], ChnnelDatas = ToValues(row, rows[0].Length, unicode) });
            return data;
        }

        public PSVTestStruct GetPSVTestDatas(PSVTestFileInfo fileInfo)
        {
            PSVTestStruct data = new PSVTestStruct { PSVTestFileInfo = fileInfo, PSVTestHeader = new List<string>(), PSVTestDatas = new List<PSVTestData>() };
            // The same rule as the other readers, but DecimalSymbolIndex is compared here as a
            // number rather than a string.
            bool unicode = fileInfo.DecimalSymbolIndex == 44;
            List<string[]> rows = ReadRecords(DataManagerType.PSVTestData, fileInfo.Guid, unicode, fileInfo.ActualCount);
            if (rows.Count == 0)
                return data;
            data.PSVTestHeader = rows[0].ToList();
            foreach (string[] row in rows.Skip(1))
                data.PSVTestDatas.Add(new PSVTestData { ChannelTime = row[0], ChnnelDatas = ToValues(row, rows[0].Length, unicode) });
            return data;
        }

        /// <summary>The file's image part (FileType.Secondary); null when it has none.</summary>
        public Image GetDataManagerImage(DataManagerType managerType, string fileGuid)
        {
            byte[] bytes = ReadFile(managerType, FileType.Secondary, fileGuid);
            // A zero-length part makes ReadFile return without any data request, and this method
            // then returns null.
            return bytes.Length == 0 ? null : Image.FromStream(new MemoryStream(bytes));
        }

        /// <summary>The header line and the first actualCount record lines of the file's data part (text: UTF-8 with
        /// ',' between columns, or UTF-16 with tabs); no rows when the part is empty.</summary>
        private List<string[]> ReadRecords(DataManagerType managerType, string fileGuid, bool unicode, string actualCount)
        {
            byte[] bytes = ReadFile(managerType, FileType.Primary, fileGuid);
            // NULs are stripped and '\n' removed before the split on '\r', so CRLF and CR line
            // endings both work, but LF-only text stays as one line.
            string text = (unicode ? Encoding.Unicode : Encoding.UTF8).GetString(bytes).Replace("\0", "").Trim().Replace("\n", "");
            string[] lines = text.Split('\r');
            // The count is capped at the lines after the header. With actualCount "5" and three
            // lines, count is 2: the header and two records.
            int count = Math.Min(DataConverter.ICStringToInt32(actualCount), lines.Length - 1);
            // The emptiness check is needed because splitting an empty string still yields one
            // empty line.
            return text.Length == 0 ? new List<string[]>() : lines.Take(count + 1).Select(l => l.Split(unicode ? '\t' : ',')).ToList();
        }

        /// <summary>Columns 1 to columns - 1 of a record line as numbers (a decimal comma where the text is UTF-16).</summary>
        private static List<double> ToValues(string[] row, int columns, bool decimalComma)
        {
            List<double> values = new List<double>();
            // The loop starts at 1 to skip the time field. With 3 columns, the record
            // "12:00,1.5,2.0" gives [1.5, 2.0]. A record shorter than columns makes row[j] throw
            // IndexOutOfRangeException.
            for (int j = 1; j < columns; j++)
                values.Add(DataConverter.ICStringToDouble(decimalComma ? row[j].Replace(",", ".") : row[j]));
            return values;
        }

        /// <summary>A whole part of a file, read ReadBlock bytes at a time; IOException when a read fails.</summary>
        private byte[] ReadFile(DataManagerType managerType, FileType fileType, string fileGuid)
        {
            // Without a length the part cannot be read at all, so this throws rather than
            // returning partial data.
            iResponse<int> length = GetFileDataLength(managerType, fileType, fileGuid);
            if (!length.IsCorrect)
                throw new IOException(string.Format("DPC2 file {0} ({1}, {2}): no length, {3}", fileGuid, managerType, fileType, length.ErrorCode));
            List<byte> data = new List<byte>();
            // The offset of each request is the byte count collected so far. A 25000-byte part
            // takes blocks of 10240, 10240 and 4520 bytes, at offsets 0, 10240 and 20480.
            while (data.Count < length.Result)
            {
                iResponse<string> block = GetFileData(managerType, fileType, fileGuid, data.Count, Math.Min(ReadBlock, length.Result - data.Count));
                // Only the first comma-separated field is decoded. A failed reply and an empty
                // decode both throw, so a device that returns nothing cannot keep this loop
                // running.
                byte[] bytes = block.IsCorrect ? Convert.FromBase64String(block.Result.Split(',')[0]) : new byte[0];
                if (bytes.Length == 0)
                    throw new IOException(string.Format("DPC2 file {0} ({1}, {2}): read failed at {3}, {4}", fileGuid, managerType, fileType, data.Count, block.ErrorCode));
                data.AddRange(bytes);
            }
            return data.ToArray();
        }

        #endregion

        #region 回复解析

        protected static int ToInt32(string text)
        {
            // Surrounding whitespace is trimmed first. Text that is not an integer, or is out of
            // Int32 range, throws FormatException or OverflowException.
            return int.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>A JSON reply (the lines joined by ',').</summary>
        protected static bool ParseJson<T>(string[] returnValue, out T result)
        {
            try
            {
                // Only JsonException is caught. A reply that is the JSON literal null also leaves
                // result null, and either case makes the parse report false.
                result = JsonConvert.DeserializeObject<T>(string.Join(",", returnValue));
            }
            catch (JsonException)
            {
                result = default(T);
            }
            return result != null;
        }

        /// <summary>A protobuf-net message as Base64, the reply's first field; an empty message gives an empty list.</summary>
        protected static bool ParseProto<T>(string[] returnValue, out T result)
        {
            try
            {
                // The message is taken from the first line's first comma field, with whitespace
                // and surrounding quotes removed before Base64 decoding.
                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(returnValue[0].Split(',')[0].Trim().Trim('"'))))
                    result = Serializer.Deserialize<T>(ms);
            }
            catch (Exception ex) when (ex is FormatException || ex is ProtoException || ex is EndOfStreamException || ex is InvalidOperationException)
            {
                result = default(T);
            }
            // For a generic T such as List<X>, a null result, including one left by a caught
            // exception, becomes a new empty instance, so the parse reports true. This requires T
            // to have a parameterless constructor.
            if (result == null && typeof(T).IsGenericType)
                result = Activator.CreateInstance<T>();
            return result != null;
        }

        #endregion
    }
}
