/*
 * Handles the DPC2 instrument form's data work: exporting one record through a save dialog,
 * exporting many records into a chosen folder, and pulling whole files from the device in chunks.
 * DivideObtainData drives ReadData, which calls VerifyData once per chunk; the three share the
 * IsContinueReading flag, the PackageCount chunk size and the status-strip progress controls. Raw
 * file bytes are decoded as delimited text and split into header and row structures, or turned
 * into an image for snapshots. Initialize must run before any read, because it sets PackageCount
 * for BLE links, removes tabs by device model and hooks the pager.
 */
#region using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using torlaRia.Main.Base;
using torlaRia.Main.Helper;
using torlaRia.Main.InstrumentOperation;
using torlaRia.Main.Instrument;
using torlaRia.Main.Resource;
using LanguageSelect;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using RibbonStyle;
using Selbera.Comm;
using Selbera.Comm.Common;
using Selbera.Comm.Core;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.StaticGlobal;
using Selbera.Log;
using System.Linq;
#endregion

namespace torlaRia.Main.Instrument
{
    using DataConverter = Selbera.Domain.DataProcessing.DataConverter;

    /// <summary>
    /// Controller of DPC
    /// </summary>
    public partial class DPC2Instrument : Form
    {
        #region 导出
        /// <summary>
        /// 导出操作
        /// </summary>
        #region private void ExportCommon(DataManagerType dataType, ListViewItem listViewItem)
        private void ExportCommon(DataManagerType dataType, ListViewItem listViewItem)
        {
            // Each branch follows the same steps: cast the list item's Tag to the info type for
            // dataType, propose a file name, show the dialog, check Office components for PDF
            // output, export, then offer to open the file. Any exception is logged and swallowed,
            // so the caller sees no error. This includes an InvalidCastException when Tag does not
            // hold the info type matching dataType.
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                #region 确定默认路径
                // The profile directory is used only if it exists on disk; otherwise the dialog
                // keeps its own starting folder.
                var defaultDirectory = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (System.IO.Directory.Exists(defaultDirectory))
                {
                    saveFileDialog.InitialDirectory = defaultDirectory;
                }
                #endregion
                // The order of this filter list sets the dialog's type choices. The data logger
                // branch replaces it with an xlsx variant before showing the dialog.
                saveFileDialog.Filter = "*.xls|*.xls|*.pdf|*.pdf";

                // The gauge name is looked up in the GaugeName section under the serial number as
                // key. A missing or empty entry falls back to the serial number itself.
                var gageName = iProfile.GetValue("GaugeName", InstrumentInstance.SerialNumber, GlobalParameters.ProfileFilePath);
                if (string.IsNullOrEmpty(gageName))
                {
                    gageName = InstrumentInstance.SerialNumber;
                }
                switch (dataType)
                {
                    case DataManagerType.LeakData:
                        {
                            LeakTestFileInfo fileInfo = (LeakTestFileInfo)listViewItem.Tag;
                            // The proposed name is gauge name, record name and a 14-digit local
                            // timestamp down to the second, joined by underscores. The user can
                            // still edit it in the dialog.
                            saveFileDialog.FileName = gageName + "_" + fileInfo.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                            {
                                // The extension is compared exactly, case included. If the Office
                                // check returns false, the method returns before anything is
                                // written and before the open-file prompt.
                                if (System.IO.Path.GetExtension(saveFileDialog.FileName).Equals(".pdf"))
                                {
                                    if (!OfficeHelper.CheckOfficeComponents(true, true))
                                    {
                                        return;
                                    }
                                }

                                // This passes the form field fileData rather than reading from the
                                // device here, so the export writes whatever that field holds when
                                // the button is used.
                                ExportLeakData(saveFileDialog.FileName, fileInfo, fileData);
                                // The prompt appears only after a successful export call.
                                // Process.Start with a file path opens it in the application
                                // associated with its extension.
                                if (System.Windows.Forms.MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                                {
                                    System.Diagnostics.Process.Start(saveFileDialog.FileName);
                                }
                            }
                        }
                        break;
                    case DataManagerType.SnapshotData:
                        {
                            SnapShotFileInfo fileInfo = (SnapShotFileInfo)listViewItem.Tag;
                            saveFileDialog.FileName = gageName + "_" + fileInfo.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                            {
                                if (System.IO.Path.GetExtension(saveFileDialog.FileName).Equals(".pdf"))
                                {
                                    if (!OfficeHelper.CheckOfficeComponents(true, true))
                                    {
                                        return;
                                    }
                                }
                                // Snapshot export receives only the file info; no separately
                                // loaded data field is passed as in the other branches.
                                ExportSnapData(saveFileDialog.FileName, fileInfo);
                                if (System.Windows.Forms.MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                                {
                                    System.Diagnostics.Process.Start(saveFileDialog.FileName);
                                }
                            }
                        }
                        break;
                    case DataManagerType.DataLoggerData:
                        {
                            DataLoggerFileInfo fileInfo = (DataLoggerFileInfo)listViewItem.Tag;
                            // Data logger exports offer xlsx instead of xls. The user can still
                            // pick PDF as the second filter entry.
                            saveFileDialog.Filter = "*.xlsx|*.xlsx|*.pdf|*.pdf";
                            // For data logger records, the name comes from the nested
                            // JsonLoggerInfo rather than from the info object itself.
                            saveFileDialog.FileName = gageName + "_" + fileInfo.JsonLoggerInfo.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                            {

                                if (System.IO.Path.GetExtension(saveFileDialog.FileName).Equals(".pdf"))
                                {
                                    if (!OfficeHelper.CheckOfficeComponents(true, true))
                                    {
                                        return;
                                    }
                                }
                                // LoggerDatafileData is the form field holding the logger content;
                                // it is passed as it stands, without being reloaded here.
                                ExportDataLogger(saveFileDialog.FileName, fileInfo, LoggerDatafileData);
                                if (System.Windows.Forms.MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                                {
                                    System.Diagnostics.Process.Start(saveFileDialog.FileName);
                                }
                            }
                        }
                        break;
                    case DataManagerType.PSVTestData:
                        {
                            PSVTestFileInfo fileInfo = (PSVTestFileInfo)listViewItem.Tag;
                            saveFileDialog.FileName = gageName + "_" + fileInfo.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                            {
                                if (System.IO.Path.GetExtension(saveFileDialog.FileName).Equals(".pdf"))
                                {
                                    if (!OfficeHelper.CheckOfficeComponents(true, true))
                                    {
                                        return;
                                    }
                                }
                                // selectedPSVTestData is likewise taken from the form's current
                                // state, so it has to belong to the item whose Tag was cast above.
                                ExportPSVTestData(saveFileDialog.FileName, fileInfo, selectedPSVTestData);
                                if (System.Windows.Forms.MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                                {
                                    System.Diagnostics.Process.Start(saveFileDialog.FileName);
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors end here after logging. A failed export leaves no message for the user
                // beyond what the export methods themselves show.
                LogWrapper.Exception(ex);
            }
        }
        #endregion | 导出
        #endregion

        #region 批量导出
        /// <summary>
        /// Writes one file per entry in lstTaskList into folderPath, as PDF or xls depending on
        /// IsExportAsPDF. Unlike ExportCommon, it logs and rethrows, so one failing task stops the
        /// rest and the caller must handle the exception.
        /// </summary>
        private void ExportAllTask(bool IsExportAsPDF, string folderPath)
        {
            try
            {
                for (int i = 0; i < lstTaskList.Items.Count; i++)
                {
                    DITTaskHeader task = (DITTaskHeader)lstTaskList.Items[i].Tag;
                    // Batch names use the instrument's CustomName, not the GaugeName profile entry
                    // used for single exports.
                    string fileName = InstrumentInstance.CustomName + "_" + task.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                    // Characters not allowed in file names are replaced with underscores before
                    // the conflict check. This means the check runs against the name that will
                    // actually be written.
                    fileName = UtilitiesHelper.ReplaceInvalidFileChars(fileName, "_");
                    // This guards against two tasks exported within the same second, which would
                    // otherwise share a name, and against files already in the folder.
                    fileName = UtilitiesHelper.ChangeConflictFileName(fileName, folderPath);
                    string filePath = string.Empty;
                    if (IsExportAsPDF)
                        filePath = folderPath + @"\" + fileName + ".pdf";
                    else
                        filePath = folderPath + @"\" + fileName + ".xls";
                    // A task with no results gets no file at all. The full header list is then
                    // fetched from offset 0 with the reported count.
                    int count = InstrumentInstance.GetTaskResultCount(task.ID.ToString());
                    if (count > 0)
                    {
                        List<DITRsultInfoHeader> resultList = InstrumentInstance.GetTaskResultHeader(task.ID.ToString(), 0, count);
                        if (resultList != null && resultList.Count > 0)
                        {
                            ExportTaskData(filePath, task, resultList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                // The rethrow preserves the original stack trace for the caller after logging.
                throw;
            }
        }

        #region public T DivideObtainData<T>(object fileInfo, int readDataLength, int readDataStart = 0)
        /// <summary>
        /// 分批获取数据
        /// </summary>
        /// <remarks>将所有数据读出来时，手持设备出现异常情况，需要处理数据成两次获取</remarks>
        /// <typeparam name="T"></typeparam>
        /// <param name="fileInfo"></param>
        /// <param name="readDataStart"></param>
        /// <param name="readDataLength"></param>
        /// <returns></returns>
        public T DivideObtainData<T>(object fileInfo, int readDataLength, int readDataStart = 0)
        {
            // Reads an entire device file in chunks and parses it into the struct that matches the
            // runtime type of fileInfo. T must be that struct type (DataLoggerStruct,
            // SnapShotStruct, LeakTestStruct or PSVTestStruct), or the final cast throws and
            // default(T) is returned. readDataLength is the first chunk size and readDataStart the
            // starting byte offset; both are passed by ref into ReadData and updated there.
            try
            {
                // ReadData checks this flag before every chunk, so clearing it from elsewhere
                // stops the transfer early. The finally block clears it once the read ends.
                IsContinueReading = true;
                // This single counter is shared by ReadData across all chunks of the file; it is
                // not reset per chunk.
                var tryCount = 0; //总循环次数
                // Invoke runs the lambda on the UI thread and waits for it. That lets this method
                // run on a worker thread while still updating the progress bar and label.
                this.Invoke(
                        new MethodInvoker(
                            () =>
                            {
                                tspMsg.Visible = true;
                                toolStripStatusLabel1.Text = "0.00%"; //设置状态，进入循环后 将不可使用
                                tspMsg.Value = Convert.ToInt32(0);
                            }
                        )
                    );
                #region 数据点
                if (fileInfo is DataLoggerFileInfo)
                {
                    var dataLogFileInfo = (DataLoggerFileInfo)fileInfo;
                    var dataloggerStruct = new DataLoggerStruct();
                    dataloggerStruct.DataLoggerFileInfo = dataLogFileInfo;
                    dataloggerStruct.DataLoggerHeader = new List<DataLoggerHeader>();
                    dataloggerStruct.DataLoggerFileData = new List<DataLoggerFileData>();
                    // .Result blocks until the device reports the length. A length below 1 returns
                    // an empty struct with empty lists instead of reading.
                    var fileLength = InstrumentInstance.DeviceInstance.GetFileDataLength(DataManagerType.DataLoggerData, FileType.Primary, dataLogFileInfo.JsonLoggerInfo.Guid).Result;
                    if (fileLength < 1)
                    {
                        return (T)(object)dataloggerStruct;
                    }

                    var recordData = ReadData(ref readDataLength, ref readDataStart, ref tryCount, dataLogFileInfo.JsonLoggerInfo.Guid, DataManagerType.DataLoggerData, FileType.Primary);

                    var arr = recordData.ToArray();
                    // The bytes are decoded as UTF-8 by default. When DecimalSymbolIndex is "44",
                    // they are re-decoded as UTF-16 little-endian, and the column separator
                    // becomes a tab.
                    var txt = Encoding.UTF8.GetString(arr);
                    if (dataLogFileInfo.JsonLoggerInfo.DecimalSymbolIndex == "44")
                    {
                        txt = Encoding.Unicode.GetString(arr);
                    }
                    // Rows are recovered by stripping NUL characters, trimming, dropping \n and
                    // splitting on \r. For example, "a,b\r\n1,2\r\n" becomes "a,b\r1,2" and then
                    // the rows "a,b" and "1,2".
                    var txtList = txt.Replace("\0", "").Trim().Replace("\n", "").Split(new[] { '\r' }).ToList();
                    char c = ',';
                    if (dataLogFileInfo.JsonLoggerInfo.DecimalSymbolIndex == "44")
                    {
                        c = '\t';
                    }
                    // Row 0 is the header row. Every later row is read by column position against
                    // this header.
                    var headerList = txtList[0].Split(new[] { c }).ToList();
                    foreach (var s in headerList)
                    {
                        // The first header cell is kept whole as the time column, even if it
                        // contains spaces.
                        if (dataloggerStruct.DataLoggerHeader.Count == 0)
                        {
                            dataloggerStruct.DataLoggerHeader.Add(new DataLoggerHeader() { HeaderText = s });
                        }
                        else
                        {
                            // Other header cells are split on spaces. For example, "P1 (0-10)bar"
                            // gives "P1" and "(0-10)bar"; the ")" sits at index 5, so the range is
                            // "(0-10)" and the unit is "bar".
                            var headerTokens = s.Split(new[] { ' ' }).ToList();
                            if (headerTokens.Count == 1)
                            {
                                dataloggerStruct.DataLoggerHeader.Add(new DataLoggerHeader() { HeaderText = headerTokens[0] });
                            }
                            // Because this is a separate if, a two-token cell without ")" and any
                            // cell with four or more tokens add no header entry. Such cells make
                            // the header list shorter than the column count of the data rows.
                            if (headerTokens.Count == 2)
                            {
                                var unit = headerTokens[1].IndexOf(")");
                                if (unit >= 0)
                                {
                                    dataloggerStruct.DataLoggerHeader.Add(new DataLoggerHeader()
                                    {
                                        HeaderText = headerTokens[0],
                                        HeaderRange = headerTokens[1].Substring(0, unit + 1),
                                        HeaderUnit = headerTokens[1].Substring(unit + 1)
                                    });
                                }
                            }
                            else if (headerTokens.Count == 3)
                            {
                                dataloggerStruct.DataLoggerHeader.Add(new DataLoggerHeader() { HeaderText = headerTokens[0], HeaderRange = headerTokens[1], HeaderUnit = headerTokens[2] });
                            }
                        }
                    }
                    // The row count comes from the file info's ActualCount, not from the number of
                    // lines decoded. Fewer lines than that count throws on txtList[i], and the
                    // catch block then returns default(T).
                    var actualCount = DataConverter.ICStringToInt32(dataLogFileInfo.JsonLoggerInfo.ActualCount);
                    for (var i = 1; i <= actualCount; i++)
                    {
                        var dataList = txtList[i].Split(c).ToList();
                        var channelValues = new List<double>();
                        // j starts at 1 to skip the time column. Values are read for as many
                        // columns as the header list holds, minus the time column.
                        for (var j = 1; j < dataloggerStruct.DataLoggerHeader.Count; j++)
                        {
                            if (dataLogFileInfo.JsonLoggerInfo.DecimalSymbolIndex == "44")
                            {
                                // In "44" mode, commas in a value are turned into dots before
                                // conversion. Empty cells are passed on as an empty string.
                                channelValues.Add(DataConverter.ICStringToDouble(string.IsNullOrEmpty(dataList[j]) ? string.Empty : dataList[j].Replace(",", ".")));
                            }
                            else
                            {
                                channelValues.Add(DataConverter.ICStringToDouble(dataList[j]));
                            }
                        }
                        // The time cell is stored as raw text; only the channel columns are
                        // converted to double.
                        dataloggerStruct.DataLoggerFileData.Add(new DataLoggerFileData() { ChannelTime = dataList[0], ChnnelDatas = channelValues });
                    }

                    return (T)(object)dataloggerStruct;
                }
                #endregion

                #region 快照数据
                if (fileInfo is SnapShotFileInfo)
                {
                    var dataFileInfo = (SnapShotFileInfo)fileInfo;
                    SnapShotStruct apc = new SnapShotStruct();

                    apc.SnapShotFileInfo = dataFileInfo;

                    // Snapshots are read from the Secondary file type; every other branch reads
                    // Primary.
                    var fileLength = InstrumentInstance.DeviceInstance.GetFileDataLength(DataManagerType.SnapshotData, FileType.Secondary, dataFileInfo.Guid).Result;
                    if (fileLength < 1)
                    {
                        return (T)(object)apc;
                    }

                    var recordData = ReadData(ref readDataLength, ref readDataStart, ref tryCount, dataFileInfo.Guid, DataManagerType.SnapshotData, FileType.Secondary);
                    var snapShotByteArray = recordData.ToArray();
                    // The stream is not disposed here. System.Drawing images can read from their
                    // source stream later, so it must stay open as long as the image is in use.
                    System.IO.MemoryStream ms = new System.IO.MemoryStream(snapShotByteArray, 0, snapShotByteArray.Length);
                    apc.SnapShotImage = System.Drawing.Image.FromStream(ms);

                    return (T)(object)apc;
                }
                #endregion

                #region 泄漏测试
                if (fileInfo is LeakTestFileInfo)
                {
                    var dataFileInfo = (LeakTestFileInfo)fileInfo;
                    var leakTestStruct = new LeakTestStruct();
                    leakTestStruct.LeakTestFileInfo = dataFileInfo;
                    leakTestStruct.LeakTestDatas = new List<LeakTestData>();
                    var fileLength = InstrumentInstance.DeviceInstance.GetFileDataLength(DataManagerType.LeakData, FileType.Primary, dataFileInfo.Guid).Result;
                    if (fileLength < 1)
                    {
                        return (T)(object)leakTestStruct;
                    }
                    // Leak test files follow the same decode and split rules as the data logger
                    // branch above.
                    var recordData = ReadData(ref readDataLength, ref readDataStart, ref tryCount, dataFileInfo.Guid, DataManagerType.LeakData, FileType.Primary);
                    var arr = recordData.ToArray();
                    var txt = Encoding.UTF8.GetString(arr);
                    if (dataFileInfo.DecimalSymbolIndex == "44")
                    {
                        txt = Encoding.Unicode.GetString(arr);
                    }
                    var txtList = txt.Replace("\0", "").Trim().Replace("\n", "").Split(new[] { '\r' });
                    char c = ',';
                    if (dataFileInfo.DecimalSymbolIndex == "44")
                    {
                        c = '\t';
                    }
                    // Unlike the logger branch, header cells are kept as raw strings with no range
                    // or unit split. The row loop below uses their count.
                    leakTestStruct.LeakTestHeader.LeakHeaders = txtList[0].Split(new[] { c }).ToList();
                    var actualCount = DataConverter.ICStringToInt32(dataFileInfo.ActualCount);
                    for (var i = 1; i <= actualCount; i++)
                    {
                        var dataList = txtList[i].Split(new[] { c }).ToList();
                        var channelValues = new List<double>();
                        for (var j = 1; j < leakTestStruct.LeakTestHeader.LeakHeaders.Count; j++)
                        {
                            if (dataFileInfo.DecimalSymbolIndex == "44")
                            {
                                channelValues.Add(DataConverter.ICStringToDouble(string.IsNullOrEmpty(dataList[j]) ? string.Empty : dataList[j].Replace(",", ".")));
                            }
                            else
                            {
                                channelValues.Add(DataConverter.ICStringToDouble(dataList[j]));
                            }
                        }
                        leakTestStruct.LeakTestDatas.Add(new LeakTestData() { ChannelTime = dataList[0], ChnnelDatas = channelValues });
                    }

                    return (T)(object)leakTestStruct;
                }
                #endregion

                #region PSVTest
                // The pattern match binds psvTest directly; here DecimalSymbolIndex is compared as
                // the integer 44 rather than the string "44".
                if (fileInfo is PSVTestFileInfo psvTest)
                {
                    var dataFileInfo = psvTest;
                    var psvTestStruct = new PSVTestStruct();
                    psvTestStruct.PSVTestFileInfo = dataFileInfo;
                    psvTestStruct.PSVTestDatas = new List<PSVTestData>();
                    var fileLength = InstrumentInstance.DeviceInstance.GetFileDataLength(DataManagerType.PSVTestData, FileType.Primary, dataFileInfo.Guid).Result;
                    if (fileLength < 1)
                    {
                        return (T)(object)psvTestStruct;
                    }
                    var recordData = ReadData(ref readDataLength, ref readDataStart, ref tryCount, dataFileInfo.Guid, DataManagerType.PSVTestData, FileType.Primary);
                    var arr = recordData.ToArray();
                    var txt = Encoding.UTF8.GetString(arr);
                    if (dataFileInfo.DecimalSymbolIndex == 44)
                    {
                        txt = Encoding.Unicode.GetString(arr);
                    }
                    var txtList = txt.Replace("\0", "").Trim().Replace("\n", "").Split(new[] { '\r' });
                    char c = ',';
                    if (dataFileInfo.DecimalSymbolIndex == 44)
                    {
                        c = '\t';
                    }
                    // PSV headers are stored as a plain string list on the struct, with no range
                    // or unit split.
                    psvTestStruct.PSVTestHeader = txtList[0].Split(new[] { c }).ToList();
                    var actualCount = DataConverter.ICStringToInt32(dataFileInfo.ActualCount);
                    for (var i = 1; i <= actualCount; i++)
                    {
                        var dataList = txtList[i].Split(new[] { c }).ToList();
                        var channelValues = new List<double>();
                        for (var j = 1; j < psvTestStruct.PSVTestHeader.Count; j++)
                        {
                            if (dataFileInfo.DecimalSymbolIndex == 44)
                            {
                                channelValues.Add(DataConverter.ICStringToDouble(string.IsNullOrEmpty(dataList[j]) ? string.Empty : dataList[j].Replace(",", ".")));
                            }
                            else
                            {
                                channelValues.Add(DataConverter.ICStringToDouble(dataList[j]));
                            }
                        }
                        psvTestStruct.PSVTestDatas.Add(new PSVTestData() { ChannelTime = dataList[0], ChnnelDatas = channelValues });
                    }

                    return (T)(object)psvTestStruct;
                }
                #endregion

                // This line is reached only for an unrecognised fileInfo type. The cast succeeds
                // only when T is object; otherwise the InvalidCastException goes to the catch
                // block.
                return (T)new object();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                // For reference-type structs this returns null, so callers must check the result
                // before use.
                return default(T);
            }
            finally
            {
                // This block runs after every return, including the early empty-file returns. It
                // hides the progress bar and restores the Ready status text.
                IsContinueReading = false;
                tspMsg.Visible = false;
                toolStripStatusLabel1.Text = iResource.GetString("Ready");
            }
        }
        #endregion

        #region private List<byte> ReadData(ref int readDataLength, ref int readDataStart, ref int tryCount, string fileGuid, DataManagerType dataManagerType, FileType fileType)
        /// <summary>
        /// Pulls the bytes of one device file until readDataStart reaches the reported length, the
        /// flag is cleared, or more than three chunk reads fail. Whatever has been collected is
        /// returned, so the result can be partial.
        /// </summary>
        private List<byte> ReadData(ref int readDataLength, ref int readDataStart, ref int tryCount, string fileGuid, DataManagerType dataManagerType, FileType fileType)
        {
            // The length is queried again here rather than taken from the caller. It sets both the
            // loop end and the size of the last chunk.
            var fileDataLength = InstrumentInstance.DeviceInstance.GetFileDataLength(dataManagerType, fileType, fileGuid).Result;

            List<byte> recordData = new List<byte>();

            do
            {
                #region  不继续读取数据
                // Cancellation is checked only between chunks; a chunk request already sent is not
                // interrupted.
                if (!IsContinueReading)
                {
                    break;
                }
                #endregion

                #region  读取数据的长度
                // For a 2500-byte file with PackageCount 1024 and a starting length of 1024, the
                // offsets 0 and 1024 each read 1024 bytes. At offset 2048, 2048+1024 exceeds 2500,
                // so the last read asks for 452.
                readDataLength = readDataStart + readDataLength > fileDataLength ? fileDataLength - readDataStart : PackageCount;
                #endregion

                #region  读取数据，处理数据
                // A failed or unreadable chunk leaves readDataStart unchanged, so the next pass
                // requests the same range again.
                var response = InstrumentInstance.DeviceInstance.GetFileData(dataManagerType, fileType, fileGuid, readDataStart, readDataLength);
                if (!VerifyData(ref readDataStart, fileDataLength, recordData, response))
                {
                    #region  校验数据
                    tryCount++;
                    // The fourth failure anywhere in the file ends the loop, because tryCount is
                    // not reset after a successful chunk.
                    if (tryCount > 3)
                    {
                        break;
                    }
                    // The retry notice replaces the percentage on the status label until the next
                    // successful chunk overwrites it.
                    var tmpMsg = string.Format("{0}...{1}", iResource.GetString("Common_Retry"), tryCount);
                    this.Invoke(
                            new MethodInvoker(
                                () =>
                                {
                                    //设置状态，进入循环后 将不可使用
                                    toolStripStatusLabel1.Text = tmpMsg;
                                }
                            )
                        );
                    #endregion
                }
                #endregion
            } while (readDataStart < fileDataLength);
            // Callers parse this list as it stands and do not compare its size with the file
            // length.
            return recordData;
        }
        #endregion

        #region private bool VerifyData(ref int readDataStart, int fileDataLength, List<byte> recordData, iResponse<string> response)
        /// <summary>
        /// 校验数据
        /// </summary>
        /// <param name="readDataStart"></param>
        /// <param name="fileDataLength"></param>
        /// <param name="recordData"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        private bool VerifyData(ref int readDataStart, int fileDataLength, List<byte> recordData, iResponse<string> response)
        {
            // A failed response changes nothing: no bytes are added and the offset is not moved.
            // This is what lets ReadData retry the same range.
            if (!response.IsCorrect)
                return false;
            else
            {
                // Only the text before the first comma of the result is decoded from Base64.
                // Anything after that comma is ignored.
                byte[] recordBuffer = Convert.FromBase64String(response.Result.Split(',')[0]);
                recordData.AddRange(recordBuffer);
                // The offset advances by the number of bytes decoded, not by the length requested.
                // A short reply therefore leads to a follow-up request from where it stopped.
                readDataStart += recordBuffer.Length;
                //设置状态，进入循环后 将不可使用
                this.Invoke(
                        new MethodInvoker(
                            () =>
                            {
                                // With 1024 of 2500 bytes received, the ratio is 40.96, which
                                // Round45 is given with 2 as its second argument for the label.
                                // The bar gets Convert.ToInt32(40.96) = 41, since Convert rounds
                                // to the nearest whole number instead of truncating.
                                toolStripStatusLabel1.Text = DataConverter.Round45((recordData.Count * 1.0 / fileDataLength) * 100.0, 2) + "%";
                                tspMsg.Value = Convert.ToInt32((recordData.Count * 1.0 / fileDataLength) * 100);
                            }
                        )
                    );
                return true;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 初始化控制器
        /// </summary>
        #region private void Initialize()
        private void Initialize()
        {
            //设置操作选项按钮不可用
            SetControlState(LandDataType.Task, false);
            // Per-item buttons for tasks, data logger and leak tests start disabled, while the
            // "all" buttons follow whether each list has items. Snapshot and PSV test buttons are
            // not set here.
            SetControlState(LandDataType.DataLogger, false);
            SetControlState(LandDataType.LeakTest, false);

            // Over BLE, chunks are 1024 bytes; other transports keep PackageCount's existing
            // value.
            if (InstrumentInstance.DeviceInstance.CommInstance.Settings is BLECommSettings)
            {
                PackageCount = 1024;
            }

            #region 根据机型隐藏控件
            if (InstrumentInstance.DeviceInstance is DPC2Device)
            {
                // The model query decides which tabs to remove. When it fails, the device type
                // string is used instead.
                var deviceModel = InstrumentInstance.DeviceInstance.GetDeviceModel();
                if (deviceModel.IsCorrect)
                {
                    // The ConST326E model loses the leak, task and PSV tabs, while ConST326FC
                    // loses only the task tab. Any other model loses the task tab only if its type
                    // string is "ConST326-E".
                    switch (deviceModel.Result)
                    {
                        case DeviceModel.ConST326E:
                            tabInstrument.Items.Remove(tabLeakTest);
                            tabInstrument.Items.Remove(tabTask);
                            tabInstrument.Items.Remove(tabPSVTest);
                            break;
                        case DeviceModel.ConST326FC:
                            tabInstrument.Items.Remove(tabTask);
                            break;
                        default:
                            if (InstrumentInstance.DeviceInstance.GetDevType().Result.Equals("ConST326-E"))
                                tabInstrument.Items.Remove(tabTask);
                            break;
                    }
                }
                else
                {
                    // In this fallback, "ConST326-E" removes only the task tab and "ConST326-F"
                    // removes three tabs. Any other string keeps all tabs.
                    var devType = InstrumentInstance.DeviceInstance.GetDevType().Result;
                    switch (devType)
                    {
                        case "ConST326-E":
                            tabInstrument.Items.Remove(tabTask);
                            break;
                        case "ConST326-F":
                            tabInstrument.Items.Remove(tabLeakTest);
                            tabInstrument.Items.Remove(tabTask);
                            tabInstrument.Items.Remove(tabPSVTest);
                            break;
                    }
                }
            }
            // DDT devices lose the leak, task and PSV tabs whatever their model.
            if (InstrumentInstance.DeviceInstance is DDTDevice)
            {
                tabInstrument.Items.Remove(tabLeakTest);
                tabInstrument.Items.Remove(tabTask);
                tabInstrument.Items.Remove(tabPSVTest);
            }
            #endregion

            // The logger and leak image pages are taken out of their tab controls at start-up.
            tabControl2.TabPages.Remove(LoggerImage);
            tabControl3.TabPages.Remove(LeakImage);

            #region PageControl
            // Rows is set to 100000 and the pager starts on page 1.
            pagerControl1.Rows = 100000;
            pagerControl1.Page = 1;
            pagerControl1.Visible = true;
            // The handler is added rather than replaced, so each call of Initialize adds another
            // subscription.
            pagerControl1.PageChanged += new PageChangedHandler(PagerControl1_PageChanged);
            #endregion
        }
        #endregion

        /// <summary>
        /// 刷新LoggingData列表
        /// </summary>
        #region private void PagerControl1_PageChanged()
        private void PagerControl1_PageChanged()
        {
            // Control.Refresh invalidates the list and redraws it at once; no data is read from
            // the device here.
            lstLoggingData.Refresh();
        }
        #endregion

        /// <summary>
        /// 设置操作按钮状态
        /// </summary>
        #region private void SetControlState(LandDataType dataType, bool state)
        private void SetControlState(LandDataType dataType, bool state)
        {
            // For the chosen data type, the delete and export buttons for a single item follow
            // state. The delete-all and export-all buttons ignore state and are enabled only when
            // the matching list has at least one item.
            switch (dataType)
            {
                case LandDataType.DataLogger:
                    btnDelete.Enabled = btnExport.Enabled = state;
                    if (lstLoggingList.Items.Count > 0)
                    {
                        btnDeleteAll.Enabled = btnDataloggerExportAll.Enabled = true;
                    }
                    else
                    {
                        btnDeleteAll.Enabled = btnDataloggerExportAll.Enabled = false;
                    }
                    break;
                case LandDataType.LeakTest:
                    btnDeleteLeak.Enabled = btnExportLeak.Enabled = state;
                    if (lstLeakList.Items.Count > 0)
                    {
                        btnDeleteAllLeak.Enabled = btnLeaktestExportAll.Enabled = true;
                    }
                    else
                    {
                        btnDeleteAllLeak.Enabled = btnLeaktestExportAll.Enabled = false;
                    }
                    break;
                case LandDataType.Snapshot:
                    btnDeleteSnap.Enabled = btnExportSnap.Enabled = state;
                    if (lstSnapList.Items.Count > 0)
                    {
                        btnDeleteAllSnap.Enabled = btnExportAllSnap.Enabled = true;
                    }
                    else
                    {
                        btnDeleteAllSnap.Enabled = btnExportAllSnap.Enabled = false;
                    }
                    break;
                case LandDataType.Task:
                    btnDeleteTask.Enabled = btnExportTask.Enabled = state;
                    if (lstTaskList.Items.Count > 0)
                    {
                        btnDeleteAllTask.Enabled = btnTaskExportAll.Enabled = true;
                    }
                    else
                    {
                        btnDeleteAllTask.Enabled = btnTaskExportAll.Enabled = false;
                    }
                    break;
                case LandDataType.PSVTest:
                    btnDelPSVTest.Enabled = btnExportPSVTest.Enabled = state;
                    if (lstPSVTestList.Items.Count > 0)
                    {
                        btnDelAllPSVTest.Enabled = btnExportAllPSVTest.Enabled = true;
                    }
                    else
                    {
                        btnDelAllPSVTest.Enabled = btnExportAllPSVTest.Enabled = false;
                    }
                    break;
            }
        }
        #endregion

        #region 批量导出
        /// <summary>
        /// 初始化批量导出保存路径界面
        /// </summary>
        #region private void ExportAllCommon(DataManagerType dataType, bool IsExportAsPDF)
        private void ExportAllCommon(DataManagerType dataType, bool IsExportAsPDF)
        {
            // The chosen folder receives every batch file. ShowNewFolderButton lets the user
            // create one from the dialog.
            FolderBrowserDialog fileDialog = new FolderBrowserDialog();
            fileDialog.ShowNewFolderButton = true;
            #region 确定默认输出路径
            var defaultDirectory = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (System.IO.Directory.Exists(defaultDirectory))
            {
                fileDialog.SelectedPath = defaultDirectory;
            }
            #endregion
            // Cancelling the dialog does nothing: the status text is not changed and no export
            // runs.
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                toolStripStatusLabel1.Text = iResource.GetString("ExportAll_Start");
                switch (dataType)
                {
                    case DataManagerType.LeakData:
                        ExportAllLeak(IsExportAsPDF, fileDialog.SelectedPath);
                        break;
                    // TaskData and TipsData have no per-type export here; for them only the tips
                    // export below runs.
                    case DataManagerType.TaskData:
                        break;
                    case DataManagerType.TipsData:
                        break;
                    case DataManagerType.SnapshotData:
                        ExportAllSnap(IsExportAsPDF, fileDialog.SelectedPath);
                        break;
                    case DataManagerType.DataLoggerData:
                        ExportAllLogger(IsExportAsPDF, fileDialog.SelectedPath);
                        break;
                    case DataManagerType.PSVTestData:
                        ExportAllPSV(IsExportAsPDF, fileDialog.SelectedPath);
                        break;
                }
                // Every type except SnapshotData also runs ExportAllTips into the same folder.
                // IsExportAsPDF is not passed to that call.
                if (!(dataType == DataManagerType.SnapshotData))
                    ExportAllTips(fileDialog.SelectedPath);
            }
        }
        #endregion
        #endregion
    }
}
