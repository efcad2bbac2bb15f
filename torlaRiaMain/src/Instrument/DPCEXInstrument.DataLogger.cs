/*
 * Reads data-logger records from the connected instrument, shows them in a list, and exports them
 * to an Excel or PDF report built from a template; it also drives the leak-test list's refresh,
 * delete and export buttons. A read goes through RefreshLoggerData, which calls GetDataLoggerDatas
 * to pull the file in chunks and turn the bytes into timed rows of per-channel values. The result
 * is kept in the shared FileData field, which LoadlstLoggingData and ExportDataLogger then read.
 * ExportAllLogger runs the refresh and the export for each list entry, one after the other, so
 * each export sees the data of its own entry. Long device reads run on worker threads, and every
 * control change is sent back through Invoke.
 */
using Aspose.Cells;
using torlaRia.helper;
using torlaRia.Main.Base;
using torlaRia.Main.Helper;
using torlaRia.Main.Instrument.iUSBDevice;
using torlaRia.Main.Resource;
using NPOI.HSSF.Util;
using TabStripControlLibrary;
using Selbera.Comm.Devices.DPCEX;
using Selbera.Domain.DataProcessing;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Selbera.Drivers.DriverInstaller;
using Selbera.Log;
using Selbera.Comm.Devices;

namespace torlaRia.Main.Instrument
{
    using DataConverter = Selbera.Domain.DataProcessing.DataConverter;

    public partial class DPCEXInstrument : Form
    {
        /// <summary>
        /// 刷新实时记录列表
        /// </summary>
        private void RefreshLoggerData(object param)
        {
            // Expects a ListViewItem whose Tag holds a DataLoggerFileInfo. It runs off the UI
            // thread, so each control access below goes through Invoke.
            try
            {
                // Locks the file list so the selection cannot change while this read is running.
                this.Invoke(new MethodInvoker(() => lstLoggingList.Enabled = false));

                // The item's position in the list is the file index used by devices that address
                // records by index rather than by name.
                DataLoggerFileInfo FileInfo = (DataLoggerFileInfo)((ListViewItem)param).Tag;
                //序号
                int index = (int)this.Invoke(new Func<int>(() => lstLoggingList.Items.IndexOf((ListViewItem)param)));
                int fileDataLength = InstrumentInstance.GetDataLength(DataManagerType.DataLogger, FileInfo.UserConfig.RecordFileName, index);
                // Replaces the shared FileData. LoadlstLoggingData, ExportDataLogger and the
                // column rebuild below all read this field, so it must be set before they run.
                FileData = GetDataLoggerDatas(FileInfo, PackageCount, index, 0);
                this.Invoke(new MethodInvoker(() =>
                {
                    // Clear removes the columns as well as the rows, so the column set is rebuilt
                    // from the current file's channel configuration.
                    lstLoggingData.Clear();
                    lstLoggingData.Refresh();
                    lstLoggingData.Columns.Add(iResource.GetString("Index"), 80, HorizontalAlignment.Center);
                    lstLoggingData.Columns.Add(iResource.GetString("ExecuteTime"), 150, HorizontalAlignment.Center);
                    // Adds one column per configured channel after the index and time columns.
                    // ExportDataLogger depends on this layout, with column i holding channel i -
                    // 2.
                    foreach (ConfigItems item in FileData.DataLoggerFileInfo.ChannelConfig.ConfigItems)
                    {
                        lstLoggingData.Columns.Add(item.ChannelName + " " + ConvertRangeToStr(item.Range), 150, HorizontalAlignment.Center);
                    }
                    LoadlstLoggingData();

                    loadLoggerData.Visible = false;
                    loadLoggerData.Active = false;
                    lstLoggingData.Visible = true;
                }));              
            }
            catch(Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // Runs even after a failed read, so the loading indicator, the progress bar and
                // the list lock are always reset.
                this.Invoke(new MethodInvoker(() =>
                {
                    loadLoggerData.Visible = false;
                    loadLoggerData.Active = false;
                    lstLoggingData.Visible = true;
                    tabLogging.Enabled = true;
                    tspMsg.Visible = false;
                    tssLab.Text = iResource.GetString("Ready");
                    lstLoggingList.Enabled = true;
                }));
            }
        }

        /// <summary>
        /// 获取实时记录数据
        /// </summary>
        /// <param name="fileInfo">文件信息</param>
        /// <param name="readDataLength">读取数据长度</param>
        /// <param name="index">序号</param>
        /// <param name="readDataStart">开始读取数据位置</param>
        /// <returns></returns>
        public DataLoggerStruct GetDataLoggerDatas(DataLoggerFileInfo fileInfo, int readDataLength, int index, int readDataStart = 0)
        {
            // Counts failed chunk reads over the whole file. It is not reset after a success.
            int tryCount = 0;
            var result = new DataLoggerStruct
            {
                DataLoggerFileInfo = fileInfo,
                DataLoggerHeader = new DataLoggerHeader { DataHeaders = new List<string>() },
                DataLoggerFileData = new List<DataLoggerFileData>()
            };
            var recordFileName = string.Empty;
            // Another part of the form can clear this flag to stop the chunk loop. Whatever has
            // been read up to then is still decoded.
            IsContinueReading = true;
            try
            {
                //获取文件数据长度
                Selbera.Comm.Devices.iResponse<int> iFileDataLength = null;
                // The device addresses a record either by file name or by list index, depending on
                // IsUseIndex. The same choice is made again for each chunk read.
                if (!InstrumentInstance.IsUseIndex)
                    iFileDataLength = InstrumentInstance.DeviceInstance.GetFileDataLength(DataManagerType.DataLogger, fileInfo.UserConfig.RecordFileName);
                else
                    iFileDataLength = InstrumentInstance.DeviceInstance.GetFileDataLength(DataManagerType.DataLogger, index);
                int fileDataLength = iFileDataLength.Result;
                this.Invoke(new MethodInvoker(() =>
                {
                    tspMsg.Visible = true;
                    tssLab.Text = "0.00%";
                    // Resets the progress bar to zero before the first chunk arrives. This is 0 /
                    // fileDataLength, so it is 0 for any length above zero.
                    tspMsg.Value = System.Convert.ToInt32(0d / fileDataLength * 100d);
                }));
                var recordData = new List<byte>();
                //一次获取readDataLength个数据
                do
                {
                    //停止读取数据,跳出循环
                    if (!IsContinueReading)
                        break;
                    //取值时，先剩余长度要大于等于实际数据长度，否则进度无法推至100%
                    readDataLength = readDataStart + readDataLength > fileDataLength ? fileDataLength - readDataStart : PackageCount;
                    Selbera.Comm.Devices.iResponse<string> iResult = null;
                    if (!InstrumentInstance.IsUseIndex)
                        iResult = InstrumentInstance.DeviceInstance.GetFileData(DataManagerType.DataLogger, fileInfo.UserConfig.RecordFileName, readDataStart, readDataLength);
                    else
                        iResult = InstrumentInstance.DeviceInstance.GetFileData(DataManagerType.DataLogger, index, readDataStart, readDataLength);
                    // A failed read does not move readDataStart forward, so the same chunk is
                    // asked for again. The fourth failure leaves the loop with whatever was
                    // collected.
                    if (!iResult.IsCorrect)
                    {
                        tryCount++;
                        if (tryCount > 3)
                        {
                            break;
                        }
                        this.Invoke(new MethodInvoker(() =>
                        {
                            tssLab.Text = string.Format("{0}...{1}", iResource.GetString("Common_Retry"), tryCount);
                        }));
                    }
                    else
                    {
                        // Only the first comma-separated field of the reply is used. It is Base64
                        // text for the raw bytes of the chunk.
                        var sr = iResult.Result.Split(',');
                        //转换成byte[]
                        byte[] iStr = Convert.FromBase64String(sr[0]);
                        recordData.AddRange(iStr);
                        // Moves forward by the number of bytes actually decoded, not by the length
                        // requested, so a short reply is resumed from where it ended.
                        readDataStart += iStr.Length;

                        this.Invoke(new MethodInvoker(() =>
                        {
                            // Progress is the decoded byte count over the file length, shown to
                            // two decimals. For example, 400 of 1000 bytes shows 40%.
                            tssLab.Text = DataConverter.Round45((recordData.Count * 1.0) / fileDataLength * 100, 2) + "%";
                            tspMsg.Value = Convert.ToInt32((recordData.Count * 1.0) / fileDataLength * 100);
                        }));
                    }
                }
                while (readDataStart < fileDataLength);
                // The file is a flat run of 4-byte floats in the machine's byte order. Channels
                // are interleaved, one value per channel for each sample.
                var bytes = recordData.ToArray();
                //多通道记录
                int indexBytes = 0;
                byte[] tmpbytes = null;
                List<double> recordLst = new List<double>();
                // If nothing was read, bytes[0] throws here. The catch then returns the result
                // with no rows.
                do
                {
                    tmpbytes = new byte[]
                    {
                        bytes[indexBytes],
                        bytes[indexBytes + 1],
                        bytes[indexBytes + 2],
                        bytes[indexBytes + 3]
                    };
                    var value = BitConverter.ToSingle(tmpbytes, 0);
                    recordLst.Add(value);
                    indexBytes = indexBytes + 4;
                    tmpbytes = null;
                }
                while (indexBytes < bytes.Length);
                //添加多通道数据
                int loop = DataConverter.ICStringToInt32(fileInfo.RecordConfig.TotalRecordNum);
                int chnncelNum = fileInfo.ChannelConfig.ConfigItems.Count;
                indexBytes = 0;
                // Groups the values into rows of one value per channel. If the count is not a
                // multiple of the channel count, GetRange throws on the last partial row, and the
                // catch returns the rows already added.
                do
                {
                    DataLoggerFileData dataModel = new DataLoggerFileData();
                    DateTime ts = DataConverter.ICStringToDateTime(fileInfo.UserConfig.Date + " " + fileInfo.UserConfig.Time);//开始时间
                    // The row time is the start time plus the interval times the row number
                    // (indexBytes / chnncelNum). For example, with 3 channels and a 2 s interval,
                    // indexBytes 6 is row 2, which is 4 s after the start.
                    ts = ts.AddSeconds(DataConverter.ICStringToDouble(fileInfo.RecordConfig.DataRecordInterval) * indexBytes / chnncelNum);
                    dataModel.ChannelTime = ts.ToString();
                    dataModel.ChnnelDatas = recordLst.GetRange(indexBytes, chnncelNum); ;
                    result.DataLoggerFileData.Add(dataModel);
                    indexBytes += chnncelNum;
                }
                while (indexBytes < recordLst.Count);
            }
            catch (Exception ex)
            {
                // The error is logged and not passed on. Callers always get a result, which may
                // hold only part of the rows.
                LogWrapper.Exception(ex);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Must run on the UI thread after FileData is set and the columns exist. It fills
        /// lstLoggingData from FileData.
        /// </summary>
        private void LoadlstLoggingData()
        {
            lstLoggingData.VirtualMode = false;
            lstLoggingData.Items.Clear();
            // Above 100000 rows the list switches to virtual mode, with its size capped at 100000.
            // The pager is given the full row count for paging. Below that size, all items are
            // built at once.
            if (FileData.DataLoggerFileData.Count > 100000)
            {
                lstLoggingData.VirtualMode = true;
                lstLoggingData.VirtualListSize = 100000;

                pagerControl1.TotalRows = FileData.DataLoggerFileData.Count;
                pagerControl1.Page = 1;
                pagerControl1.Refresh();
                pagerControl1.Visible = true;
            }
            else
            {
                // Each row shows a 1-based index, the time, and each channel value to three
                // decimals, in the same order as the columns.
                var virtualLoggingDataItems = new List<ListViewItem>();

                for (var i = 0; i < FileData.DataLoggerFileData.Count; i++)
                {
                    ListViewItem item = new ListViewItem(new string[]
                                    {
                                        string.Format("{0}",i+1),
                                        FileData.DataLoggerFileData[i].ChannelTime
                                    });
                    item.SubItems.AddRange(FileData.DataLoggerFileData[i].ChnnelDatas.ConvertAll(t => t.ToString("F3")).ToArray());
                    virtualLoggingDataItems.Add(item);
                }
                lstLoggingData.Items.AddRange(virtualLoggingDataItems.ToArray());

                pagerControl1.Visible = false;
            }

        }

        /// <summary>
        /// 导出单个实时记录数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileInfo"></param>
        private void ExportDataLogger(String fileName, DataLoggerFileInfo fileInfo)
        {
            // Reads FileData and the lstLoggingData columns. RefreshLoggerData must therefore have
            // loaded the same file first.
            try
            {

                //模板路径
                string cultureInfo = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // The template is chosen by the culture in the profile and by the runtime type
                // name of the instrument, under the application's startup folder.
                string templatePath = Application.StartupPath +"\\"+cultureInfo+ "\\Templates\\" + InstrumentInstance.GetType().Name + "\\DataLogging.xlsx";
                AsposeHelper export = new AsposeHelper(templatePath);

                //写入 仪器信息
                int basePositionRow = 1;
                int basePositionColumn = 1;

                List<CellValue> valueList = new List<CellValue>();
                valueList.Add(new CellValue(basePositionRow, basePositionColumn, InstrumentInstance.Model));
                valueList.Add(new CellValue(basePositionRow + 1, basePositionColumn, InstrumentInstance.SerialNumber));
                valueList.Add(new CellValue(basePositionRow + 2, basePositionColumn, InstrumentInstance.PressureRange.ToString()));
                valueList.Add(new CellValue(basePositionRow + 3, basePositionColumn, InstrumentInstance.Version.ToString()));
                valueList.Add(new CellValue(basePositionRow + 4, basePositionColumn, InstrumentInstance.CustomName));
                valueList.Add(new CellValue(basePositionRow, basePositionColumn + 2, Guid.Empty.ToString()));
                valueList.Add(new CellValue(basePositionRow + 1, basePositionColumn + 2, fileInfo.UserConfig.RecordFileName));
                valueList.Add(new CellValue(basePositionRow + 2, basePositionColumn + 2, fileInfo.UserConfig.OperatorName));
                valueList.Add(new CellValue(basePositionRow + 3, basePositionColumn + 2, fileInfo.UserConfig.Date + " " + fileInfo.UserConfig.Time));
                valueList.Add(new CellValue(basePositionRow + 4, basePositionColumn + 2, "/"));
                valueList.Add(new CellValue(basePositionRow + 5, basePositionColumn + 2, String.Format("{0}{1}", DataConverter.RoundDouble(DataConverter.ICStringToDouble(fileInfo.RecordConfig.DataRecordInterval), 1),DateTimeFormat.S)));
                valueList.Add(new CellValue(basePositionRow + 6, basePositionColumn + 2, String.Format("{0}{1}", DataConverter.RoundDouble(DataConverter.ICStringToDouble(fileInfo.RecordConfig.TotalTime), 2), DateTimeFormat.S)));
                valueList.Add(new CellValue(basePositionRow + 7, basePositionColumn + 2, fileInfo.RecordConfig.TotalRecordNum));
                valueList.Add(new CellValue(basePositionRow + 8, basePositionColumn + 2, fileInfo.RecordConfig.TotalRecordNum));
                valueList.Add(new CellValue(basePositionRow + 9, basePositionColumn + 2, "/"));
                valueList.Add(new CellValue(basePositionRow + 10, basePositionColumn + 2, "/"));
                valueList.Add(new CellValue(basePositionRow + 11, basePositionColumn + 2, "/"));
                valueList.Add(new CellValue(basePositionRow + 12, basePositionColumn + 2, "/"));
                valueList.Add(new CellValue(basePositionRow + 13, basePositionColumn + 2, fileInfo.UserConfig.Remarks));
                export.SetDataByLocation(valueList, "BaseInfo", false);

                
                //写入数据 第一个表 certificate
                int positionRow = 22;
                int certIndex = 0;
                valueList = new List<CellValue>();
                List<List<string>> exportItems = new List<List<string>>();
                
                // Starts at column 2 to skip the index and time columns, so column i maps to
                // channel i - 2. Its values are the first, last, maximum and time of maximum,
                // minimum and time of minimum, average, peak-to-peak and standard deviation.
                for (int i = 2; i < lstLoggingData.Columns.Count; i++)
                {
                    valueList.Add(new CellValue(positionRow, i, lstLoggingData.Columns[i].Text));
                    valueList.Add(new CellValue(positionRow - 11, i, lstLoggingData.Columns[i].Text));
                    // Indexes the first and last rows directly, so an empty FileData throws here.
                    // The outer catch logs this and passes it on.
                    valueList.Add(new CellValue(positionRow - 10, i, FileData.DataLoggerFileData[0].ChnnelDatas[i - 2].ToString("F3")));
                    valueList.Add(new CellValue(positionRow - 9, i, FileData.DataLoggerFileData[FileData.DataLoggerFileData.Count - 1].ChnnelDatas[i - 2].ToString("F3")));
                    valueList.Add(new CellValue(positionRow - 8, i, StatisticsHelper.GetMaxValue(FileData.DataLoggerFileData, i - 2).ToString("F3")));
                    valueList.Add(new CellValue(positionRow - 7, i, StatisticsHelper.GetMaxValueTime(FileData.DataLoggerFileData, i - 2)));
                    valueList.Add(new CellValue(positionRow - 6, i, StatisticsHelper.GetMinValue(FileData.DataLoggerFileData, i - 2).ToString("F3")));
                    valueList.Add(new CellValue(positionRow - 5, i,StatisticsHelper.GetMinValueTime(FileData.DataLoggerFileData, i - 2)));
                    valueList.Add(new CellValue(positionRow - 4, i,StatisticsHelper.GetAvg(FileData.DataLoggerFileData, i - 2).ToString("F3")));
                    valueList.Add(new CellValue(positionRow - 3, i,StatisticsHelper.GetPTP(FileData.DataLoggerFileData, i - 2).ToString("F3")));
                    valueList.Add(new CellValue(positionRow - 2, i, StatisticsHelper.GetCalculateStandardDeviation(FileData.DataLoggerFileData, i - 2).ToString("F3")));
                }
                // Writes the header and statistics as text (isToDouble false) and clears
                // valueList, so the list can be used again for the data rows.
                SaveDataToSheet(export, certIndex, valueList, false, false);

                //超过最大行数 复制sheet
                while ((certIndex+=1) <= FileData.DataLoggerFileData.Count / SHEETNUMBER)
                {
                    //复制sheet
                    export.CopySheet("Certificate", String.Format("Certificate{0}", certIndex));
                }
                //数据导出
                certIndex = 0;
                for (int i = 0; i < FileData.DataLoggerFileData.Count; i++)
                {
                    List<string> exportItem = new List<string>();
                    //序号
                    valueList.Add(new CellValue(positionRow + 1 + i - certIndex * SHEETNUMBER, 0, (i + 1).ToString()));
                    exportItem.Add((i + 1).ToString());
                    //时间
                    valueList.Add(new CellValue(positionRow + 1 + i - certIndex * SHEETNUMBER, 1, FileData.DataLoggerFileData[i].ChannelTime));
                    exportItem.Add(FileData.DataLoggerFileData[i].ChannelTime);
                    //通道
                    for (int j = 0; j < FileData.DataLoggerFileData[i].ChnnelDatas.Count; j++)
                    {
                        valueList.Add(new CellValue(positionRow + 1 + i - certIndex * SHEETNUMBER, j + 2, FileData.DataLoggerFileData[i].ChnnelDatas[j].ToString("F3")));
                        exportItem.Add(FileData.DataLoggerFileData[i].ChnnelDatas[j].ToString("F3"));
                    }
                    // Keeps a string copy of each row in exportItems. This copy is only used to
                    // build the charts.
                    exportItems.Add(exportItem);

                    // When a sheet's block is full, its cells are written, the buffer is cleared
                    // and the next sheet is used. Example: i = 999 flushes to Certificate when
                    // SHEETNUMBER is 1000.
                    if(i == (certIndex+1)* SHEETNUMBER -1)
                    {
                        certIndex = SaveDataToSheet(export, certIndex, valueList, true, true);
                    }
                }
                // Writes the rows left after the last full block. If the row count is an exact
                // multiple of SHEETNUMBER, the buffer is empty at this point.
                SaveDataToSheet(export, certIndex, valueList,true);
                //append Chart
                //chart在新表创建
                try
                {
                    // Charts are only built for more than one row. A chart failure is logged and
                    // the export goes on without charts.
                    if(FileData.DataLoggerFileData.Count > 1)
                    {
                        CultureInfo temp = new CultureInfo(cultureInfo);
                        List<string> chartTitles = new List<string>();
                        List<string> chartYTitles = new List<string>();
                        foreach (var item in FileData.DataLoggerFileInfo.ChannelConfig.ConfigItems)
                        {
                            chartTitles.Add(item.ChannelName);
                            chartYTitles.Add(ConvertRangeToStr(item.Range));
                        }
                        export.SetPicturesByComment(export.ExportCharts(exportItems, this, chartTitles, chartYTitles));
                    }
                } catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
                exportItems = null;
                //导出
                if (Path.GetExtension(fileName).Equals(".pdf"))
                {
                    string xlsPath = Path.ChangeExtension(fileName, "xlsx");
                    export.WriteToFile(xlsPath);
                    ExportHelper.XLSConvertToPDF(xlsPath, fileName);
                    Thread.Sleep(100);
                    File.Delete(xlsPath);
                }
                else
                {
                    // An .xls name becomes .xlsx, so the saved file's extension matches the
                    // workbook format.
                    if(Path.GetExtension(fileName).Equals(".xls")) fileName+= "x";
                    export.WriteToFile(fileName);
                }
            }
            catch (Exception ex)
            {
                // Logs the error and passes it on, so ExportAllLogger or the caller sees the
                // failure.
                LogWrapper.Exception(ex);
                throw;
            }

        }
        /// <summary>
        /// 导出单个实时记录
        /// </summary>
        /// <param name="export"></param>
        /// <param name="certIndex"></param>
        /// <param name="datas"></param>
        private static int SaveDataToSheet(AsposeHelper export,int certIndex,List<CellValue> datas,bool isToDouble=false,bool isAddCertIndex=false)
        {
            //写入模板
            if (certIndex == 0)
            {
                // Index 0 is the template sheet itself. Later indexes name the copies made by
                // ExportDataLogger.
                export.SetDataByLocation(datas, "Certificate", isToDouble);
            }
            else
            {
                export.SetDataByLocation(datas, String.Format("Certificate{0}", certIndex), isToDouble);
            }
            //计算公式
            export._workbook.CalculateFormula();

            if (isAddCertIndex) certIndex++;
            // Clears the caller's list, because the caller keeps adding the next block to the same
            // list object.
            datas.Clear();

            return certIndex;
        }

        /// <summary>
        /// Exports each entry in list order. For each one it loads the data first, then exports it,
        /// because ExportDataLogger reads the FileData and columns left by the load.
        /// </summary>
        private void ExportAllLogger(Boolean IsExportAsPDF, string folderPath)
        {
            try
            {
                //导出所有数据
                for (int i = 0; i < lstLoggingList.Items.Count; ++i)
                {
                    lstLoggingList.Items[i].Selected = true;

                    DataLoggerFileInfo FileInfo = (DataLoggerFileInfo)lstLoggingList.Items[i].Tag;
                    // The name is the custom name, the record name and the current time to the
                    // second. Invalid characters become "_", and clashes with files in the folder
                    // are renamed.
                    string file = InstrumentInstance.CustomName + "_" + FileInfo.UserConfig.RecordFileName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                    string exportFileName = UtilitiesHelper.ReplaceInvalidFileChars(file, "_");
                    exportFileName = UtilitiesHelper.ChangeConflictFileName(exportFileName, folderPath);
                    string path = string.Empty;
                    if (IsExportAsPDF)
                    {
                        path = folderPath + @"\" + exportFileName + ".pdf";
                    }
                    else
                    {
                        // The .xls name is turned into .xlsx by ExportDataLogger.
                        path = folderPath + @"\" + exportFileName + ".xls";
                    }

                    //获取数据
                    RefreshLoggerData(lstLoggingList.Items[i]);
                    ExportDataLogger(path, FileInfo);
                }
            }
            catch (Exception ex)
            {
                // Logs the error and passes it on. The first failing entry stops the remaining
                // exports.
                LogWrapper.Exception(ex);
                throw;
            }
        }

        private void btnRefreshLeak_Click(object sender, EventArgs e)
        {
            RefreshLeakData();
        }

        /// <summary>
        /// Clears both leak lists and shows the loading indicator. It disables the leak controls,
        /// then loads the list on a new thread through DoWorkLeak.
        /// </summary>
        public void RefreshLeakData()
        {
            try
            {
                this.lstLeakList.Items.Clear();
                this.lstLeakData.Items.Clear();

                this.lstLeakList.Visible = false;
                loadLeakInfo.Visible = true;
                loadLeakInfo.Active = true;

                lstLeakData.Columns.Clear();
                lstLeakData.Refresh();

                SetControlState(LandDataType.LeakTest, false);

                new Thread(new ThreadStart(() =>
                {
                    DoWorkLeak();
                })).Start();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void btnDeleteLeak_Click(object sender, EventArgs e)
        {
            // The question is asked before the selection is checked. Answering yes with nothing
            // selected does nothing.
            DialogResult result = MessageBox.Show(iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes && lstLeakList.SelectedIndices.Count > 0)
            {
                try
                {
                    lstLeakList.Enabled = false;
                    SetControlState(LandDataType.LeakTest, false);

                    LeakTestFileInfo fileInfo = (LeakTestFileInfo)this.lstLeakList.SelectedItems[0].Tag;

                    // Deletes by the file name stored in the selected item's LeakTestFileInfo.
                    // Success or failure is reported, and the list is reloaded either way.
                    bool kk = InstrumentInstance.DeleteFileByName(DataManagerType.LeakTest, fileInfo.Name);
                    if (kk)
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    RefreshLeakData();
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }
        }

        private void btnDeleteAllLeak_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    lstLeakList.Enabled = false;
                    SetControlState(LandDataType.LeakTest, false);

                    // Deletes all leak-test files on the device after one confirmation. The list
                    // is reloaded whatever the result.
                    bool kk = InstrumentInstance.DeleteAllFiles(DataManagerType.LeakTest);
                    if (kk)
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    RefreshLeakData();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void btnExportLeak_Click(object sender, EventArgs e)
        {
            try
            {
                tabLogging.Enabled = false;
                lstLeakList.Enabled = false;
                // With nothing selected, SelectedItems[0] throws. The catch logs it and the
                // finally re-enables the controls.
                ExportCommon(DataManagerType.LeakTest, this.lstLeakList.SelectedItems[0], false);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                tabLogging.Enabled = true;
                lstLeakList.Enabled = true;
            }
        }

        private void btnLeakExportAll_Click(object sender, EventArgs e)
        {
            try
            {
                tabLogging.Enabled = false;
                lstLeakList.Enabled = false;
                // Exports every leak-test entry. The finally block re-enables the tab and the list
                // even when the export throws.
                ExportAllCommon(DataManagerType.LeakTest, false);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                tabLogging.Enabled = true;
                lstLeakList.Enabled = true;
            }
        }

        private void lstLeakList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection events are ignored while exporting all, since that process selects items
            // itself.
            if (IsExportingAll) return;

            try
            {
                SetControlState(LandDataType.LeakTest, false);

                lstLeakData.Columns.Clear();
                lstLeakData.Items.Clear();
                lstLeakData.Refresh();
                if (lstLeakList.SelectedIndices.Count > 0)
                {
                    lstLeakData.Visible = false;
                    loadLeakData.Visible = true;
                    loadLeakData.Active = true;

                    // The delegate runs at once on the calling thread and only starts the worker.
                    // The worker gets the current UI culture, so it uses the same resource strings
                    // as the form.
                    ThreadStart stark = new ThreadStart(delegate
                    {
                        Thread td = new Thread(new ParameterizedThreadStart(RefreshLeakData));
                        td.CurrentUICulture = CultureInfo.CurrentUICulture;
                        td.Name = "RefreshLeakData";
                        td.Start(lstLeakList.SelectedItems[0].Tag);

                    });
                    stark();

                    // Runs right after the worker starts, not when loading ends, so the controls
                    // are re-enabled while the data may still be loading.
                    SetControlState(LandDataType.LeakTest, true);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
    }
}
