// The DPCEX instruments (DPC-EX calibrator, PTR-EX data logger, PGC-EX documentor), written from their callers in
// 006 (iDPCEX, DPCEXInstrument): SCPI text whose lines end in "\0", as the scan's probes of these instruments
// send them; records as JSON, the data manager's files in Base64 blocks. Commands and replies:
// stubs/devices/README.md, "DPCEX".
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.DPCEX;
using Selbera.Domain;
using Selbera.Domain.Mechanics;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// Each query goes through Query, which reads the device's error queue when a reply fails.
    /// Whole files are read by ReadFile in CRC-checked blocks and then decoded into logger rows,
    /// leak values, PSV figures, a JSON record or an RGB565 picture.
    /// </summary>
    public class DPCEXBase : SCPI_ECHO_BaseDevice
    {
        /// <summary>The bytes a GetFileData request asks for when the library reads a whole file.</summary>
        private const int BlockSize = 4096;

        /// <summary>
        /// The serial port is set to 9600 baud, 8 data bits, one stop bit and no parity before the
        /// terminator is set.
        /// </summary>
        public DPCEXBase(string portName)
            : base(portName, 9600, 8, StopBits.One, Parity.None)
        {
            UseNullTerminator();
        }

        public DPCEXBase(ICommClient commInstance)
            : base(commInstance)
        {
            // Both constructors set the same terminator, so lines are framed alike over a port or
            // over an existing client.
            UseNullTerminator();
        }

        private void UseNullTerminator()
        {
            // The policy is rebuilt after the postfix changes so that it carries "\0" too; without
            // this, replies would be framed by the base's own postfix.
            CmdPostfixs = new char[] { '\0' };
            Policy = new iPolicy(1000, 100, 1, CmdPostfixs);
        }

        #region Queries

        /// <summary>
        /// A query whose reply parse reads; when it fails, the device's error queue is read so that the response
        /// carries the device's code (and no stale entry is left for the next command's check).
        /// </summary>
        protected iResponse<T> Query<T>(Func<string, T> parse, string command)
        {
            iResponse<T> response = OnExecute<T>(parse, Policy, 1, command);
            if (response.IsCorrect)
                return response;
            // The error queue is read only after a failed reply, so a correct reply costs one
            // round trip.
            iResponse<string> check = OnExecute(ErrorQuery);
            if (check.IsCorrect)
            {
                // The error reply is split once at the first comma: "5,\"bad\"" gives code "5" and
                // message bad, with the quotes trimmed off.
                string[] fields = check.Result.Split(new char[] { ',' }, 2);
                int code;
                // If the code is 0, is not numeric, or the error query itself fails, the original
                // error code stays in place.
                if (int.TryParse(fields[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out code) && code != 0)
                    response.ErrorCode = new iErrorCode(fields[0], fields.Length > 1 ? fields[1].Trim('"') : string.Empty);
            }
            return response;
        }

        protected static int ToInt(string reply)
        {
            // Whitespace is trimmed and the invariant culture used; a non-integer reply throws,
            // which marks the reply as not parsed.
            return int.Parse(reply.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        protected static T FromJson<T>(string reply)
        {
            // A reply of JSON null gives null, and that is turned into an exception so a failed
            // parse cannot return a null record as correct.
            T value = JsonConvert.DeserializeObject<T>(reply);
            if (value == null)
                throw new FormatException("empty record");
            return value;
        }

        protected static string Quote(string text)
        {
            // Embedded double quotes are removed, not escaped: a"b is sent as "ab", and null is
            // sent as an empty pair of quotes.
            return "\"" + (text ?? string.Empty).Replace("\"", "") + "\"";
        }

        private static string Kind(DataManagerType managerType)
        {
            // The enum's number is written in the invariant culture: LeakData goes out as "1", and
            // each alias sends the same number as its kind.
            return ((int)managerType).ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region Identity

        public iResponse<string> GetDevType()
        {
            return Query(s => s.Trim(), "DIAGnostic:MODel?");
        }

        public override string GetSN()
        {
            // SN changes only when the query succeeds; on failure the SN already held is returned
            // unchanged.
            iResponse<string> response = Query(s => s.Trim(), "DIAGnostic:IDN?");
            if (response.IsCorrect)
                SN = response.Result;
            return SN;
        }

        /// <summary>The firmware text ("DPC-EX V1.35.22"): its prefix and its version.</summary>
        public iResponse<Tuple<string, iVersion>> GetDeviceIDN()
        {
            return Query(s =>
            {
                iVersion version = iAnalyzer.CSTVersionToiVersion(s);
                // A parse with major and minor versions both 0 is treated as unreadable text and
                // throws, so the query counts as failed.
                if (version.MajorVersion == 0 && version.MinorVersion == 0)
                    throw new FormatException(s);
                return Tuple.Create(version.Prefix, version);
            }, "SYSTem:VERSion?");
        }

        public iResponse<CategoryEnum> GetCategory()
        {
            // Any integer is cast to CategoryEnum, including numbers the enum does not name.
            return Query(s => (CategoryEnum)ToInt(s), "DIAGnostic:CATegory?");
        }

        /// <summary>The pressure module's range: "&lt;lower&gt;,&lt;upper&gt;,&lt;unit id&gt;".</summary>
        public iResponse<PressureRange> GetPressureRange(PressureModelType modelType, RangeType rangeType)
        {
            return Query(s =>
            {
                string[] f = s.Split(',');
                // Example: "0,700,3" gives lower 0, upper 700 and Unit.Parse(3); fewer than three
                // fields throws, and the reply counts as failed.
                return new PressureRange(double.Parse(f[0], CultureInfo.InvariantCulture), double.Parse(f[1], CultureInfo.InvariantCulture), Unit.Parse(ToInt(f[2])));
            }, string.Format(CultureInfo.InvariantCulture, "SENSe:PRESsure:RANGe? {0},{1}", (int)modelType, (int)rangeType));
        }

        #endregion

        #region Files of the data manager

        public iResponse<int> GetFileCount(DataManagerType managerType)
        {
            return Query(ToInt, "MMEMory:COUNt? " + Kind(managerType));
        }

        public iResponse<int> GetFileDataLength(DataManagerType managerType, string fileName)
        {
            // The file name is quoted by Quote; the overload below names the file by its index
            // instead.
            return Query(ToInt, string.Format("MMEMory:LENGth? {0},{1}", Kind(managerType), Quote(fileName)));
        }

        /// <summary>As by name, the file being the index-th of its kind (0 the first).</summary>
        public iResponse<int> GetFileDataLength(DataManagerType managerType, int index)
        {
            return Query(ToInt, string.Format(CultureInfo.InvariantCulture, "MMEMory:LENGth? {0},{1}", Kind(managerType), index));
        }

        /// <summary>
        /// readLength bytes of the file from readStart: the reply "&lt;Base64&gt;,&lt;CRC-16/CCITT of the bytes&gt;"
        /// as it came, once the CRC checks (else it counts as a reply that does not parse).
        /// </summary>
        public iResponse<string> GetFileData(DataManagerType managerType, string fileName, int readStart, int readLength)
        {
            // Example: kind LeakData, file a, start 0 and length 4096 send MMEMory:DATA?
            // 1,"a",0,4096.
            return Query(CheckBlock, string.Format(CultureInfo.InvariantCulture, "MMEMory:DATA? {0},{1},{2},{3}", Kind(managerType), Quote(fileName), readStart, readLength));
        }

        public iResponse<string> GetFileData(DataManagerType managerType, int index, int readStart, int readLength)
        {
            return Query(CheckBlock, string.Format(CultureInfo.InvariantCulture, "MMEMory:DATA? {0},{1},{2},{3}", Kind(managerType), index, readStart, readLength));
        }

        private static string CheckBlock(string reply)
        {
            // The reply is split at every comma. The Base64 alphabet has no comma, so field 0 is
            // the data and field 1 the CRC, and a reply without a comma throws on fields[1].
            string[] fields = reply.Split(',');
            byte[] bytes = Convert.FromBase64String(fields[0]);
            // The CRC is compared with SumCcitt over the decoded bytes. The whole reply is
            // returned, CRC included, so callers split it again to get the data.
            if (ToInt(fields[1]) != new CRCEntity(CRCCoding.CCITT).SumCcitt(bytes))
                throw new FormatException("CRC");
            return reply;
        }

        public iResponse DeleteFile(DataManagerType managerType, string fileName)
        {
            return OnExecuteCheckError(string.Format("MMEMory:DELete {0},{1}", Kind(managerType), Quote(fileName)));
        }

        public iResponse DeleteAllFile(DataManagerType managerType)
        {
            return OnExecuteCheckError("MMEMory:DELete:ALL " + Kind(managerType));
        }

        /// <summary>The records of readCount files of a kind from the readStart-th (JSON list).</summary>
        private iResponse<List<T>> GetFileInfos<T>(DataManagerType managerType, int readStart, int readCount)
        {
            // Example: DataLogger, 0 and 10 send MMEMory:CATalog? 0,0,10, and the JSON list is
            // read into List<T>.
            return Query(FromJson<List<T>>, string.Format(CultureInfo.InvariantCulture, "MMEMory:CATalog? {0},{1},{2}", Kind(managerType), readStart, readCount));
        }

        public iResponse<List<DataLoggerFileInfo>> GetDataLoggerFileInfos(int readStart, int readCount)
        {
            // Each of these wrappers pairs one file kind with its record type for GetFileInfos.
            return GetFileInfos<DataLoggerFileInfo>(DataManagerType.DataLogger, readStart, readCount);
        }

        public iResponse<List<LeakTestFileInfo>> GetLeakTestFileInfos(int readStart, int readCount)
        {
            return GetFileInfos<LeakTestFileInfo>(DataManagerType.LeakTest, readStart, readCount);
        }

        public iResponse<List<PSVTestFileInfo>> GetPSVTestFileInfos(int readStart, int readCount)
        {
            return GetFileInfos<PSVTestFileInfo>(DataManagerType.PSVTestFile, readStart, readCount);
        }

        public iResponse<List<SnapShotFileInfo>> GetSnapShotFileInfos(int readStart, int readCount)
        {
            return GetFileInfos<SnapShotFileInfo>(DataManagerType.Snapshot, readStart, readCount);
        }

        public iResponse<List<ATTTestFileInfo>> GetATTTestFileInfos(int readStart, int readCount)
        {
            return GetFileInfos<ATTTestFileInfo>(DataManagerType.ATTTestFile, readStart, readCount);
        }

        public iResponse<List<QuickTestFileInfo>> GetQuickTestFileInfos(int readStart, int readCount)
        {
            return GetFileInfos<QuickTestFileInfo>(DataManagerType.QuickTestRecord, readStart, readCount);
        }

        /// <summary>The whole file, block by block; an IOException with the device's code when a read fails.</summary>
        private byte[] ReadFile(DataManagerType managerType, string fileName)
        {
            // The length is read first; it both bounds the loop and sizes the last request.
            iResponse<int> length = GetFileDataLength(managerType, fileName);
            if (!length.IsCorrect)
                throw new IOException(length.GetContent());
            List<byte> data = new List<byte>();
            while (data.Count < length.Result)
            {
                // Each request starts at data.Count and is cut to what is left: a length of 10000
                // reads 4096 at 0, 4096 at 4096, then 1808 at 8192.
                iResponse<string> block = GetFileData(managerType, fileName, data.Count, Math.Min(BlockSize, length.Result - data.Count));
                if (!block.IsCorrect)
                    throw new IOException(block.GetContent());
                // Only the Base64 field is decoded here, because CheckBlock has already verified
                // the CRC.
                byte[] bytes = Convert.FromBase64String(block.Result.Split(',')[0]);
                // An empty block would never advance data.Count, so it raises an error instead of
                // looping forever.
                if (bytes.Length == 0)
                    throw new IOException("empty block of " + fileName);
                data.AddRange(bytes);
            }
            return data.ToArray();
        }

        private static List<float> ToSingles(byte[] data, int offset)
        {
            List<float> values = new List<float>();
            // Floats are read as 4 bytes each in the machine's byte order from offset; 1 to 3
            // trailing bytes are dropped, so 10 bytes give 2 values.
            for (int i = offset; i + 4 <= data.Length; i += 4)
                values.Add(BitConverter.ToSingle(data, i));
            return values;
        }

        /// <summary>The records of a data logger file: one row a record, the channels' values, each row's time from the start and the interval.</summary>
        public DataLoggerStruct GetDataLoggerDatas(DataLoggerFileInfo fileInfo)
        {
            List<ConfigItems> channels = fileInfo.ChannelConfig.ConfigItems;
            DataLoggerStruct result = new DataLoggerStruct
            {
                DataLoggerFileInfo = fileInfo,
                DataLoggerHeader = new DataLoggerHeader { DataHeaders = channels.Select(c => c.ChannelName).ToList() },
                DataLoggerFileData = new List<DataLoggerFileData>()
            };
            // The file is a flat run of floats, one record after another, with channels in config
            // order: with 3 channels, values 0-2 are row 0 and 3-5 are row 1.
            List<float> values = ToSingles(ReadFile(DataManagerType.DataLogger, fileInfo.UserConfig.RecordFileName), 0);
            DateTime start = DateTime.Parse(fileInfo.UserConfig.Date + " " + fileInfo.UserConfig.Time, CultureInfo.InvariantCulture);
            // The interval is added as seconds: an interval of 0.5 puts row 4 at start plus 2 s.
            double interval = double.Parse(fileInfo.RecordConfig.DataRecordInterval, CultureInfo.InvariantCulture);
            // Only whole rows are built, so 3 channels and 10 values give 3 rows and drop the last
            // value. No channels means no rows, which avoids GetRange with a width of zero.
            for (int row = 0; (row + 1) * channels.Count <= values.Count && channels.Count > 0; row++)
            {
                result.DataLoggerFileData.Add(new DataLoggerFileData
                {
                    ChannelTime = start.AddSeconds(interval * row).ToString(),
                    ChnnelDatas = values.GetRange(row * channels.Count, channels.Count).ConvertAll(v => (double)v)
                });
            }
            return result;
        }

        public LeakTestStruct GetLeakTestDatas(LeakTestFileInfo fileInfo)
        {
            // The file is found by Name, and each float becomes its own one-value row with no
            // time.
            return new LeakTestStruct
            {
                LeakTestFileInfo = fileInfo,
                LeakTestHeader = new LeakTestHeader(),
                LeakTestDatas = ToSingles(ReadFile(DataManagerType.LeakTest, fileInfo.Name), 0)
                    .ConvertAll(v => new LeakTestData { ChnnelDatas = new List<double> { v } })
            };
        }

        public PSVTestStruct GetPSVTestDatas(PSVTestFileInfo fileInfo)
        {
            List<float> values = ToSingles(ReadFile(DataManagerType.PSVTestFile, fileInfo.RecordFileName), 0);
            // Six values are required for the fixed figures before any curve points.
            if (values.Count < 6)
                throw new IOException("PSV file too short: " + fileInfo.RecordFileName);
            // The first six values fill MaxTime, MinTime, MaxP, MinP, BlastingPoint and
            // BlastingPointTime in that order, and everything from index 6 on goes to Datas.
            return new PSVTestStruct
            {
                PSVTestFileInfo = fileInfo,
                PSVTestHeader = new List<string>(),
                LeakTestDatas = new PSVTestData
                {
                    MaxTime = values[0].ToString(),
                    MinTime = values[1].ToString(),
                    MaxP = values[2].ToString(),
                    MinP = values[3].ToString(),
                    BlastingPoint = values[4].ToString(),
                    BlastingPointTime = values[5].ToString(),
                    Datas = values.GetRange(6, values.Count - 6)
                }
            };
        }

        /// <summary>The quick-test record: the file named by its ID holds the record as JSON (UTF-8).</summary>
        public QuickTestData GetQuickTestDatas(QuickTestFileInfo fileInfo)
        {
            // The file is named by ID and decoded as UTF-8 before FromJson, so an empty or JSON
            // null file throws.
            return FromJson<QuickTestData>(Encoding.UTF8.GetString(ReadFile(DataManagerType.QuickTestRecord, fileInfo.ID)));
        }

        /// <summary>The picture a file of the data manager holds (see ConvertToImage).</summary>
        public Image GetDataManagerImage(DataManagerType managerType, string fileName, int width, int height)
        {
            // The bytes are copied to a list because ConvertToImage takes a List<byte>.
            return ConvertToImage(ReadFile(managerType, fileName).ToList(), width, height);
        }

        /// <summary>width x height pixels, RGB565 little-endian, row by row from the top; missing pixels stay black.</summary>
        public Image ConvertToImage(List<byte> data, int width, int height)
        {
            // The returned Bitmap is disposable and belongs to the caller.
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            // Pixels are built in one array first and copied row by row afterwards, because Stride
            // can be wider than width times 4 bytes.
            int[] pixels = new int[width * height];
            // The loop stops at whichever runs out first, the pixels or the data; a lone trailing
            // byte is ignored.
            for (int i = 0; i < pixels.Length && 2 * i + 1 < data.Count; i++)
            {
                // Two bytes make one pixel with the low byte first: bytes 0x1F, 0xF8 give 0xF81F.
                int v = data[2 * i] | (data[2 * i + 1] << 8);
                // Red is the top 5 bits, green the middle 6 and blue the low 5.
                int r = (v >> 11) & 0x1F, g = (v >> 5) & 0x3F, b = v & 0x1F;
                // Each channel is scaled to 0-255 by integer division: r 31 gives 255, g 32 gives
                // 129 and b 16 gives 131. Alpha is always set to 0xFF.
                pixels[i] = unchecked((int)0xFF000000) | ((r * 255 / 31) << 16) | ((g * 255 / 63) << 8) | (b * 255 / 31);
            }
            for (int y = 0; y < height; y++)
                Marshal.Copy(pixels, y * width, bits.Scan0 + y * bits.Stride, width);
            // The bits must be unlocked before the bitmap is returned or drawn.
            bitmap.UnlockBits(bits);
            return bitmap;
        }

        #endregion
    }

    /// <summary>The DPC-EX calibrator.</summary>
    public class DPCEXCalibratorDevice : DPCEXBase
    {
        /// <summary>
        /// This adds nothing to DPCEXBase; the type only tells the calibrator apart.
        /// </summary>
        public DPCEXCalibratorDevice(string portName)
            : base(portName)
        {
        }

        public DPCEXCalibratorDevice(ICommClient commInstance)
            : base(commInstance)
        {
        }
    }

    /// <summary>The PTR-EX data logger.</summary>
    public class DPCEXDataLoggerDevice : DPCEXBase
    {
        /// <summary>
        /// This adds nothing to DPCEXBase; the type only tells the data logger apart.
        /// </summary>
        public DPCEXDataLoggerDevice(string portName)
            : base(portName)
        {
        }

        public DPCEXDataLoggerDevice(ICommClient commInstance)
            : base(commInstance)
        {
        }
    }
}
