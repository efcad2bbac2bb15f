// PGC2Device: the PGC2 as 006 opens it (USB, TCP, serial, a BLE client), with the stored files read back
// whole: a file's data part is a text of lines ("\r\n"), the first one the column titles, and its image
// part a picture. Written from its callers (006: iPGC2, iPGC2Instrument); formats: stubs/devices/README.md,
// section "PGC2".
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.PGC2;
using Selbera.Comm.Devices.PGC2.PSVTest;
using Selbera.Comm.Devices.PGC2.QuickTest;

namespace Selbera.Comm.Devices
{
    public class PGC2Device : PGC2Base
    {
        /// <summary>The bytes asked for in one data block.</summary>
        private const int BlockSize = 720;

        public PGC2Device(string portName)
            : base(portName)
        {
        }

        public PGC2Device(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
        }

        public PGC2Device(CommSettings settings)
            : base(settings)
        {
        }

        public PGC2Device(ICommClient commInstance)
            : base(commInstance)
        {
        }

        /// <summary>Columns: time, pressure, temperature, then the electrical value and/or the atmosphere ("ATM" title).</summary>
        public DataLoggerStruct GetDataLoggerDatas(DataLoggerFileInfo fileInfo)
        {
            bool isDot;
            List<string[]> rows = ReadRows(DataManagerType.DataLogger, fileInfo.Guid, fileInfo.DecimalSymbolIndex, out isDot);
            DataLoggerStruct data = new DataLoggerStruct();
            data.DataLoggerFileInfo = fileInfo;
            string[] titles = rows[0];
            data.DataLoggerHeader.DataDate = titles[0];
            data.DataLoggerHeader.PressureRange = titles[1];
            data.DataLoggerHeader.Temperature = titles[2];
            if (titles.Length > 3)
                data.DataLoggerHeader.ElectricRange = titles[3];
            for (int i = 1; i < rows.Count; i++)
            {
                string[] row = rows[i];
                data.DataLoggerData.DataDate.Add(row[0]);
                data.DataLoggerData.PressureValue.Add(ToNumber(row[1], isDot));
                data.DataLoggerData.TempratureValue.Add(ToNumber(row[2], isDot));
                for (int c = 3; c < titles.Length && c < row.Length; c++)
                {
                    if (titles[c].StartsWith("ATM"))
                        data.DataLoggerData.Atmosphere.Add(ToNumber(Regex.Match(row[c], @"^[-+]?[0-9]*[.,]?[0-9]+").Value, isDot));
                    else
                        data.DataLoggerData.ElectricValue.Add(ToNumber(row[c], isDot));
                }
            }
            return data;
        }

        /// <summary>The image part of a stored file; null when the file has none.</summary>
        public Image GetDataManagerImage(DataManagerType managerType, string fileGuid)
        {
            byte[] bytes = ReadPart(managerType, FileType.Image, fileGuid);
            return bytes.Length == 0 ? null : Image.FromStream(new MemoryStream(bytes));
        }

        /// <summary>Columns: time, pressure, temperature.</summary>
        public LeakTestStruct GetLeakTestDatas(LeakTestFileInfo fileInfo)
        {
            bool isDot;
            List<string[]> rows = ReadRows(DataManagerType.LeakTest, fileInfo.Guid, fileInfo.DecimalSymbolIndex, out isDot);
            LeakTestStruct data = new LeakTestStruct();
            data.LeakTestFileInfo = fileInfo;
            data.LeakTestHeader.DataDate = rows[0][0];
            data.LeakTestHeader.PressureRange = rows[0][1];
            data.LeakTestHeader.Temperature = rows[0][2];
            for (int i = 1; i < rows.Count; i++)
            {
                data.LeakTestData.DataDate.Add(rows[i][0]);
                data.LeakTestData.PressureValue.Add(ToNumber(rows[i][1], isDot));
                data.LeakTestData.TemperatureValue.Add(ToNumber(rows[i][2], isDot));
            }
            return data;
        }

        /// <summary>Columns: time, pressure.</summary>
        public PSVTestStruct GetPSVTestStruct(PSVTestFileInfo fileInfo)
        {
            bool isDot;
            List<string[]> rows = ReadRows(DataManagerType.PSVTest, fileInfo.Guid, fileInfo.DecimalSymbolIndex, out isDot);
            PSVTestStruct data = new PSVTestStruct();
            data.PSVTestFileInfo = fileInfo;
            data.PSVTestHeader.DataDate = rows[0][0];
            data.PSVTestHeader.PressureRange = rows[0][1];
            for (int i = 1; i < rows.Count; i++)
            {
                data.PSVTestData.DataDate.Add(rows[i][0]);
                data.PSVTestData.PressureValue.Add(ToNumber(rows[i][1], isDot));
            }
            return data;
        }

        /// <summary>
        /// Rows: the task's titles and values, the DUT's titles and values (category, tolerance, then the
        /// set-point and repeatability deviation of a switch or the largest error of the others), the test
        /// points' titles, then one row per point (input, output, error).
        /// </summary>
        public QuickTestStruct GetQUICKtestDatas(QuickTestFileInfo fileInfo)
        {
            bool isDot;
            List<string[]> rows = ReadRows(DataManagerType.QuickTest, fileInfo.ID, "46", out isDot);
            QuickTestStruct data = new QuickTestStruct();
            data.QuickTestTaskInfo.QuickTestTaskHeader = ToTaskRow(rows[0]);
            data.QuickTestTaskInfo.QuickTestTaskData = ToTaskRow(rows[1]);
            QuickTestDUTType category = (QuickTestDUTType)int.Parse(rows[3][0], CultureInfo.InvariantCulture);
            data.QuickTestDUTInfo.QuickTestDUTHeader = ToDUTRow(rows[2], category);
            data.QuickTestDUTInfo.QuickTestDUTData = ToDUTRow(rows[3], category);
            data.QuickTestHeader.Input = rows[4][0];
            data.QuickTestHeader.Output = rows[4][1];
            data.QuickTestHeader.Error = rows[4][2];
            for (int i = 5; i < rows.Count; i++)
            {
                data.QuickTestData.Input.Add(ToNumber(rows[i][0], true));
                data.QuickTestData.Output.Add(ToNumber(rows[i][1], true));
                data.QuickTestData.Error.Add(ToNumber(rows[i][2], true));
            }
            return data;
        }

        private static QuickTestStruct.TaskRow ToTaskRow(string[] row)
        {
            QuickTestStruct.TaskRow task = new QuickTestStruct.TaskRow();
            task.Name = row[0];
            task.SN = row[1];
            task.Operator = row[2];
            task.ExecuteDateTime = row[3];
            task.Temperature = row[4];
            task.Humidity = row[5];
            return task;
        }

        private static QuickTestStruct.DUTRow ToDUTRow(string[] row, QuickTestDUTType category)
        {
            QuickTestStruct.DUTRow dut = new QuickTestStruct.DUTRow();
            dut.Category = category;
            dut.Tolerance = row[1];
            if (category == QuickTestDUTType.Ratio)
            {
                dut.SetpointDeviation = row[2];
                dut.RepeatabilityDeviation = row[3];
            }
            else
                dut.MaxError = row[2];
            return dut;
        }

        /// <summary>A part of a stored file, read block by block; IOException when a block cannot be read.</summary>
        private byte[] ReadPart(DataManagerType managerType, FileType fileType, string fileGuid)
        {
            iResponse<int> length = GetFileDataLength(managerType, fileType, fileGuid);
            if (!length.IsCorrect)
                throw new IOException("The file's length could not be read: " + length.ErrorCode);
            List<byte> bytes = new List<byte>();
            while (bytes.Count < length.Result)
            {
                iResponse<string> block = GetFileData(managerType, fileType, fileGuid, bytes.Count, Math.Min(BlockSize, length.Result - bytes.Count));
                byte[] part = block.IsCorrect ? DecodeRecord(block.Result) : new byte[0];
                if (part.Length == 0)
                    throw new IOException("A block of the file could not be read: " + block.ErrorCode);
                bytes.AddRange(part);
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// The data part's lines split into fields: UTF-8 with ',' between fields where the decimal symbol is
        /// '.' (code "46"), else UTF-16 with tabs and ',' as decimal symbol.
        /// </summary>
        private List<string[]> ReadRows(DataManagerType managerType, string fileGuid, string decimalSymbolIndex, out bool isDot)
        {
            isDot = decimalSymbolIndex == "46";
            byte[] bytes = ReadPart(managerType, FileType.Data, fileGuid);
            string text = (isDot ? Encoding.UTF8 : Encoding.Unicode).GetString(bytes);
            List<string[]> rows = new List<string[]>();
            foreach (string line in text.Replace("\0", "").Trim().Replace("\n", "").Split('\r'))
                rows.Add(line.Split(isDot ? ',' : '\t'));
            return rows;
        }

        private static double ToNumber(string text, bool isDot)
        {
            return ToDouble(isDot ? text : text.Replace(',', '.'));
        }
    }
}
