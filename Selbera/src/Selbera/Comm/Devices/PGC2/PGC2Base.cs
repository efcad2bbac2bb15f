// PGC2 (pressure gauge calibrator, host "PGC-HOST"), written from its callers (006: iPGC2, iPGC2Instrument,
// iInstrumentBox): SCPI with echo over USB, TCP or serial. Its identity, pressure range and barometer
// temperature, and the data manager: the stored files of each kind (Selbera.Comm.Devices.PGC2.DataManagerType)
// with their parts (FileType: the data, the image), counted, listed, read in blocks and deleted.
// Commands and replies: stubs/devices/README.md, section "PGC2".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using Newtonsoft.Json;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.PGC2;
using Selbera.Domain;
using Selbera.Domain.Mechanics;
using Selbera.Domain.Thermology;

namespace Selbera.Comm.Devices.PGC2
{
    /// <summary>The firmware part whose version GetiVersion reads.</summary>
    public enum VersionType
    {
        Application
    }
}

namespace Selbera.Comm.Devices
{
    public class PGC2Base : SCPI_ECHO_BaseDevice
    {
        public PGC2Base(string portName)
            : base(portName, new DefaultDeviceCommSettings(true, true, true, 9600, 8, StopBits.Two, Parity.None))
        {
            ConstructDefaultInfo();
        }

        public PGC2Base(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
            ConstructDefaultInfo();
        }

        public PGC2Base(CommSettings settings)
            : base(settings)
        {
            ConstructDefaultInfo();
        }

        public PGC2Base(ICommClient commInstance)
            : base(commInstance)
        {
            ConstructDefaultInfo();
        }

        private void ConstructDefaultInfo()
        {
            IsSupportECHO = true;
            Name = "PGC2";
            CmdPostfixs = new char[] { '\n' };
            Policy = new iPolicy(2000, 100, 1, CmdPostfixs);
            RetryCount = 2;
            RetryTimeSpan = 300;
        }

        #region identity

        public iResponse<string> GetVersion()
        {
            return OnExecute("DIAGnostic:VERSion?");
        }

        /// <summary>A PGC2 answers a version text naming "PGC".</summary>
        public override bool IsExist()
        {
            iResponse<string> r = GetVersion();
            return r.IsCorrect && r.Result.ToUpper().Contains("PGC");
        }

        public iResponse<string> GetDevType()
        {
            return OnExecute("DIAGnostic:MODel?");
        }

        public iResponse<string> GetSerialNumber()
        {
            return OnExecute("DIAGnostic:IDN?");
        }

        public iResponse<iVersion> GetiVersion(VersionType versionType)
        {
            return OnExecute<iVersion>(iVersion.Parse, string.Format("SYSTem:VERSion? \"{0}\"", versionType.ToString().ToUpperInvariant()));
        }

        #endregion

        #region pressure and temperature

        /// <summary>"&lt;lower&gt;,&lt;upper&gt;,&lt;unit id&gt;".</summary>
        public iResponse<PressureRange> GetPressureRange()
        {
            return OnExecute<PressureRange>(r =>
            {
                string[] f = r[0].Split(',');
                return new PressureRange(ToDouble(f[0]), ToDouble(f[1]), Unit.Parse(int.Parse(f[2], CultureInfo.InvariantCulture)));
            }, "SENSe:PRESsure:RANGe?");
        }

        /// <summary>
        /// The range as firmware up to V0.0.4.10 reports it, per module (1 the internal one, 2 the external one):
        /// "&lt;lower&gt;,&lt;upper&gt;" in kPa.
        /// </summary>
        public iResponse<PressureRange> GetPressureRangeOld(bool isInternalModule)
        {
            return OnExecute<PressureRange>(r =>
            {
                string[] f = r[0].Split(',');
                return new PressureRange(ToDouble(f[0]), ToDouble(f[1]), PressureUnit.kPa);
            }, string.Format("SENSe:PRESsure{0}:RANGe?", isInternalModule ? 1 : 2));
        }

        /// <summary>The barometric sensor's temperature: "&lt;value&gt;,&lt;unit id&gt;".</summary>
        public iResponse<Temperature> GetDiagnosticBarosensorTemperature()
        {
            return OnExecute<Temperature>(r =>
            {
                string[] f = r[0].Split(',');
                return new Temperature(ToDouble(f[0]), Unit.Parse(int.Parse(f[1], CultureInfo.InvariantCulture)));
            }, "DIAGnostic:BARosensor:TEMPerature?");
        }

        #endregion

        #region data manager

        public iResponse<int> GetFileCount(DataManagerType managerType)
        {
            return OnExecute<int>(r => int.Parse(r[0], CultureInfo.InvariantCulture),
                string.Format(CultureInfo.InvariantCulture, "DATAmanager:FILE:COUNt? {0}", (int)managerType));
        }

        /// <summary>The length in bytes of a part of a stored file (0 when the file has no such part).</summary>
        public iResponse<int> GetFileDataLength(DataManagerType managerType, FileType fileType, string fileGuid)
        {
            return OnExecute<int>(r => int.Parse(r[0], CultureInfo.InvariantCulture),
                string.Format(CultureInfo.InvariantCulture, "DATAmanager:FILE:LENGth? {0},{1},\"{2}\"", (int)managerType, (int)fileType, fileGuid));
        }

        /// <summary>
        /// A block of a part of a stored file: "&lt;base64 of the bytes&gt;,&lt;CRC-16/CCITT of the bytes&gt;" (a
        /// reply whose CRC does not match is a reply that does not parse).
        /// </summary>
        public iResponse<string> GetFileData(DataManagerType managerType, FileType fileType, string fileGuid, int start, int length)
        {
            return OnExecute<string>(r =>
            {
                DecodeRecord(r[0]);
                return r[0];
            }, string.Format(CultureInfo.InvariantCulture, "DATAmanager:FILE:DATA? {0},{1},\"{2}\",{3},{4}", (int)managerType, (int)fileType, fileGuid, start, length));
        }

        /// <summary>A block of a file's image; null when it could not be read.</summary>
        public byte[] GetDataManagerImageBuffers(DataManagerType managerType, string fileGuid, int start, int size)
        {
            iResponse<string> r = GetFileData(managerType, FileType.Image, fileGuid, start, size);
            return r.IsCorrect ? DecodeRecord(r.Result) : null;
        }

        /// <summary>Deletes a stored file (an unknown guid: the device's "-256").</summary>
        public iResponse DeleteFile(DataManagerType managerType, string fileGuid)
        {
            return OnExecuteCheckError(string.Format(CultureInfo.InvariantCulture, "DATAmanager:FILE:DELete {0},\"{1}\"", (int)managerType, fileGuid));
        }

        /// <summary>
        /// The infos of readCount files of a kind from startIndex on (fewer at the end of the list): a record
        /// holding the JSON array of the infos, whose names are the properties of T.
        /// </summary>
        public iResponse<List<T>> GetDataLoggerInfos<T>(DataManagerType managerType, int startIndex, int readCount)
        {
            return OnExecute<List<T>>((string[] returnValue, out List<T> result) =>
            {
                result = new List<T>();
                try
                {
                    result = JsonConvert.DeserializeObject<List<T>>(Encoding.UTF8.GetString(DecodeRecord(returnValue[0])));
                    return result != null;
                }
                catch (Exception ex) when (ex is FormatException || ex is JsonException)
                {
                    return false;
                }
            }, string.Format(CultureInfo.InvariantCulture, "DATAmanager:FILE:INFO? {0},{1},{2}", (int)managerType, startIndex, readCount));
        }

        public iResponse<List<LeakTestFileInfo>> GetLeakTestInfos(int startIndex, int readCount)
        {
            return GetDataLoggerInfos<LeakTestFileInfo>(DataManagerType.LeakTest, startIndex, readCount);
        }

        #endregion

        /// <summary>The bytes of "&lt;base64&gt;,&lt;CRC&gt;"; FormatException when the CRC does not match.</summary>
        protected static byte[] DecodeRecord(string record)
        {
            string[] f = record.Split(',');
            byte[] bytes = Convert.FromBase64String(f[0]);
            if (f.Length < 2 || new CRCEntity(CRCCoding.CCITT).SumCcitt(bytes) != int.Parse(f[1], CultureInfo.InvariantCulture))
                throw new FormatException("The record's CRC does not match.");
            return bytes;
        }

        protected static double ToDouble(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
