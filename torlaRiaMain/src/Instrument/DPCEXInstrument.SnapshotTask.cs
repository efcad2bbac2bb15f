/*
 * Loads data from a connected DPCEX device into the snapshot and task views of this form, and
 * exports snapshots. DoWorkSnap lists the snapshot files. RefreshSnapData loads one file through
 * DivideObtainData, which pulls it in chunks with ReadData and VerifyData. DivideObtainData then
 * decodes the bytes as an image, leak-test samples or PSV values, depending on the descriptor
 * type. ExportSnapData and ExportAllSnap write the image shown in picBoxSnap into an Excel
 * template, optionally converted to PDF. DoWorkTask and RefreshTaskData list tasks and fill
 * as-found and as-left tables per cycle. Control changes go through Invoke, and the
 * IsContinueReading flag and progress strip are shared state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Management;
using System.Threading;
using torlaRia.Main.Base;
using torlaRia.Main.Helper;
using torlaRia.Main.ObjectModel;
using torlaRia.Main.Override;
using torlaRia.Main.Resource;
using torlaRia.Main.Ribbons;
using torlaRia.helper;
using System.Linq;
using torlaRia.Main.Instrument.iUSBDevice;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPCEX;
using Selbera.Domain.Configuration;
using Selbera.Domain.DataProcessing;
using Selbera.NPOI.Excel;

namespace torlaRia.Main.Instrument
{
    public partial class DPCEXInstrument : Form
    {
        #region Snap动作入口

        /// <summary>
        /// Fills the snapshot list from the device's Data store, then hides the loading indicator.
        /// All control access goes through Invoke, so it is meant to run off the UI thread. The
        /// list is cleared first, so a failure leaves it empty rather than showing stale entries.
        /// </summary>
        private void DoWorkSnap()
        {
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    lstSnapList.Items.Clear();
                    picBoxSnap.Image = null;
                    picBoxSnap.Tag = null;
                }));
                List<ListViewItem> lstSnaps = new List<ListViewItem>();

                //SnapShot list.
                int fileCount = this.InstrumentInstance.GetFileCount(DataManagerType.Data);
                // With no files the list stays empty and the loader is hidden, but SetControlState
                // is not called, so the snapshot controls keep whatever state they had.
                if (fileCount < 1)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        loadSnapInfo.Visible = false;
                        loadSnapInfo.Active = false;
                        lstSnapList.Enabled = true;
                        lstSnapList.Visible = true;
                        tabSnapShot.Enabled = true;
                    }));
                    return;
                }
                // Descriptors are requested from index 0 for fileCount entries. Each row keeps its
                // SnapShotFileInfo in Tag, which ExportAllSnap later reads back.
                List<SnapShotFileInfo> fileInfos = this.InstrumentInstance.GetSnapShotInfos(0, fileCount);
                this.Invoke(new MethodInvoker(() =>
                    {
                        for (int i = 0; i < fileInfos.Count; i++)
                        {
                            // The first column is a 1-based position, so the descriptor at index 0
                            // shows as "1".
                            ListViewItem item = new ListViewItem(new string[] {
                            string.Format("{0}",i+1),
                                fileInfos[i].Name,
                                fileInfos[i].Time});
                            item.Tag = fileInfos[i];
                            lstSnaps.Add(item);
                        }
                        // ListView.Clear removes columns as well as items, so the three columns
                        // are re-added on every refresh and never duplicate.
                        lstSnapList.Clear();
                        lstSnapList.Columns.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                        lstSnapList.Columns.Add(iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                        lstSnapList.Columns.Add(iResource.GetString("ExecuteTime"), 150, HorizontalAlignment.Center);
                        foreach (ListViewItem itemInner in lstSnaps)
                        {
                            lstSnapList.Items.Add(itemInner);
                        }
                        if (lstSnapList.Items.Count > 0)
                        {
                            // Selecting the first row gives the view a current snapshot right
                            // away. SetControlState then enables the snapshot controls, or
                            // disables them when the list came back empty.
                            lstSnapList.Items[0].Selected = true;

                            this.SetControlState(LandDataType.Snapshot, true);
                        }
                        else
                            this.SetControlState(LandDataType.Snapshot, false);

                        loadSnapInfo.Visible = false;
                        loadSnapInfo.Active = false;
                        lstSnapList.Visible = true;
                        tabSnapShot.Enabled = true;
                    }));
            }
            catch (Exception ex)
            {
                // The failure path re-enables the list and tab as in the empty case, and shows a
                // warning before logging.
                this.Invoke(new MethodInvoker(() =>
                        {
                            loadSnapInfo.Visible = false;
                            loadSnapInfo.Active = false;
                            lstSnapList.Enabled = true;
                            lstSnapList.Visible = true;
                            tabSnapShot.Enabled = true;
                            MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"),
                                string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }));
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Loads one snapshot, given its SnapShotFileInfo as param, and shows it in picBoxSnap. The
        /// whole result struct goes into picBoxSnap.Tag. ExportAllSnap clears that Tag before
        /// calling here and treats a Tag still null afterwards as a failed load.
        /// </summary>
        private void RefreshSnapData(object param)
        {
            try
            {
                SnapShotFileInfo fileInfo = (SnapShotFileInfo)param;
                // PackageCount is passed as the first chunk size and readDataStart stays at its
                // default 0, so the file is read from the beginning.
                SnapShotStruct result = this.DivideObtainData<SnapShotStruct>(fileInfo, PackageCount);
                this.Invoke(new MethodInvoker(() =>
                {
                    picBoxSnap.Image = result.SnapShotImage;
                    // The image's own Tag carries the snapshot name for code that only has the
                    // Image.
                    picBoxSnap.Image.Tag = result.SnapShotFileInfo.Name;
                    picBoxSnap.Tag = result;
                    this.SetControlState(LandDataType.Snapshot, true);

                    loadSnapImage.Visible = false;
                    loadSnapImage.Active = false;
                    picBoxSnap.Visible = true;
                    lstSnapList.Enabled = true;
                    picBoxSnap.Refresh();
                    lstSnapList.Refresh();
                }));
            }
            catch (Exception ex)
            {
                // This runs on the calling thread, not through Invoke, and only re-enables the
                // list; the loader and picture box keep their state.
                lstSnapList.Enabled = true;
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Reads a whole device file in chunks and decodes it according to the runtime type of
        /// fileInfo. SnapShotFileInfo yields a SnapShotStruct, LeakTestFileInfo a LeakTestStruct
        /// and PSVTestFileInfo a PSVTestStruct. T must match that result type, since each branch
        /// casts through object. The progress strip is shown at 0% before reading and hidden again
        /// in finally.
        /// </summary>
        public T DivideObtainData<T>(object fileInfo, int readDataLength, int readDataStart = 0)
        {
            try
            {
                // ReadData checks this flag before every chunk. It is set here and cleared in
                // finally, so clearing it elsewhere during a read stops the transfer after the
                // current chunk.
                IsContinueReading = true;
                int tryCount = 0;

                this.Invoke(new MethodInvoker(() =>
                {
                    tspMsg.Visible = true;
                    tssLab.Text = "0.00%";
                    tspMsg.Value = Convert.ToInt32(0.00);
                }));

                if (fileInfo is SnapShotFileInfo)
                {
                    SnapShotFileInfo snapFileInfo = (SnapShotFileInfo)fileInfo;
                    SnapShotStruct snapShotData = new SnapShotStruct();
                    snapShotData.SnapShotFileInfo = snapFileInfo;
                    List<byte> recordData = ReadData(ref readDataLength, ref readDataStart, ref tryCount, snapFileInfo.Name, DataManagerType.Data);

                    // The image dimensions come from the descriptor, not from the byte data, so
                    // ConvertToImage gets the raw bytes plus Width and Height converted to int.
                    snapShotData.SnapShotImage = this.InstrumentInstance.DeviceInstance.ConvertToImage(recordData, Convert.ToInt32(snapFileInfo.Width), Convert.ToInt32(snapFileInfo.Height));
                    return (T)(object)snapShotData;
                }
                else if (fileInfo is LeakTestFileInfo)
                {
                    LeakTestFileInfo fileInfoInner = (LeakTestFileInfo)fileInfo;
                    LeakTestStruct leakTestData = new LeakTestStruct() { LeakTestFileInfo = fileInfoInner, LeakTestHeader = new LeakTestHeader(), LeakTestDatas = new List<LeakTestData>() };
                    // Leak-test files live in the Log store. A length below 1 returns the struct
                    // with an empty header and an empty sample list, without any chunk requests.
                    int fileDataLength = this.InstrumentInstance.DeviceInstance.GetFileDataLength(DataManagerType.Log, leakTestData.LeakTestFileInfo.Name).Result;
                    if (fileDataLength < 1)
                        return (T)(object)leakTestData;

                    List<byte> recordData = ReadData(ref readDataLength, ref readDataStart, ref tryCount, fileInfoInner.Name, DataManagerType.Log);
                    int readIndex = 0;

                    leakTestData.LeakTestDatas = new List<LeakTestData>();
                    // Every 4 bytes form one single-precision float, decoded in the machine's byte
                    // order and stored as a one-element channel list; 12 bytes give three
                    // LeakTestData entries. Because the check comes after the body, the first four
                    // bytes are indexed even when recordData is shorter, and the indexer then
                    // throws into the catch below, which logs it.
                    do
                    {
                        LeakTestData data = new LeakTestData
                        {
                            ChnnelDatas = new List<double>()
                        };
                        byte[] temp = new byte[] { recordData[readIndex], recordData[readIndex + 1], recordData[readIndex + 2], recordData[readIndex + 3] };
                        data.ChnnelDatas = new List<double> { Convert.ToDouble(BitConverter.ToSingle(temp, 0)) };
                        leakTestData.LeakTestDatas.Add(data);
                        readIndex += 4;
                    } while (readIndex < recordData.Count);

                    return (T)(object)leakTestData;
                }
                else if (fileInfo is PSVTestFileInfo)
                {
                    PSVTestFileInfo fileInfoInner = (PSVTestFileInfo)fileInfo;
                    PSVTestStruct psvTestData = new PSVTestStruct() { PSVTestFileInfo = fileInfoInner, PSVTestHeader = new List<string>(), LeakTestDatas = new PSVTestData() };
                    // PSV data is looked up by RecordFileName in the PSV store rather than by
                    // Name.
                    int fileDataLength = this.InstrumentInstance.DeviceInstance.GetFileDataLength(DataManagerType.PSV, fileInfoInner.RecordFileName).Result;
                    if (fileDataLength < 1)
                        return (T)(object)psvTestData;

                    List<byte> recordData = ReadData(ref readDataLength, ref readDataStart, ref tryCount, fileInfoInner.RecordFileName, DataManagerType.PSV);
                    int readIndex = 0;

                    psvTestData.LeakTestDatas = new PSVTestData();

                    // The record starts with six 4-byte floats, kept as strings: MaxTime, MinTime,
                    // MaxP, MinP, BlastingPoint and BlastingPointTime. The first 24 bytes are
                    // therefore header.
                    byte[] temp = new byte[] { recordData[readIndex], recordData[readIndex + 1], recordData[readIndex + 2], recordData[readIndex + 3] };
                    psvTestData.LeakTestDatas.MaxTime = BitConverter.ToSingle(temp, 0).ToString();
                    readIndex += 4;

                    temp = new byte[] { recordData[readIndex], recordData[readIndex + 1], recordData[readIndex + 2], recordData[readIndex + 3] };
                    psvTestData.LeakTestDatas.MinTime = BitConverter.ToSingle(temp, 0).ToString();
                    readIndex += 4;

                    temp = new byte[] { recordData[readIndex], recordData[readIndex + 1], recordData[readIndex + 2], recordData[readIndex + 3] };
                    psvTestData.LeakTestDatas.MaxP = BitConverter.ToSingle(temp, 0).ToString();
                    readIndex += 4;

                    temp = new byte[] { recordData[readIndex], recordData[readIndex + 1], recordData[readIndex + 2], recordData[readIndex + 3] };
                    psvTestData.LeakTestDatas.MinP = BitConverter.ToSingle(temp, 0).ToString();
                    readIndex += 4;

                    temp = new byte[] { recordData[readIndex], recordData[readIndex + 1], recordData[readIndex + 2], recordData[readIndex + 3] };
                    psvTestData.LeakTestDatas.BlastingPoint = BitConverter.ToSingle(temp, 0).ToString();
                    readIndex += 4;

                    temp = new byte[] { recordData[readIndex], recordData[readIndex + 1], recordData[readIndex + 2], recordData[readIndex + 3] };
                    psvTestData.LeakTestDatas.BlastingPointTime = BitConverter.ToSingle(temp, 0).ToString();
                    readIndex += 4;

                    psvTestData.LeakTestDatas.Datas = new List<float>();
                    // Everything after the 24-byte header is a float sample; a 32-byte record
                    // gives the six header values plus two entries in Datas. The do-while reads at
                    // least one sample, so a record under 28 bytes makes the indexer throw into
                    // the catch below.
                    do
                    {
                        temp = new byte[] { recordData[readIndex], recordData[readIndex + 1], recordData[readIndex + 2], recordData[readIndex + 3] };
                        psvTestData.LeakTestDatas.Datas.Add(BitConverter.ToSingle(temp, 0));
                        readIndex += 4;
                    } while (readIndex < recordData.Count);

                    return (T)(object)psvTestData;
                }
                return (T)new object();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return (T)new object();
            }
            finally
            {
                // This runs on every path, including the early returns for empty files, so the
                // flag and the progress strip are reset after each call.
                IsContinueReading = false;
                this.Invoke(new MethodInvoker(() =>
                {
                    tspMsg.Visible = false;
                    tssLab.Text = iResource.GetString("Ready");
                }));
            }
        }

        /// <summary>
        /// Pulls fileName from the given store chunk by chunk until readDataStart reaches the
        /// device-reported length. The offsets and tryCount are ref parameters, so after the call
        /// the caller's readDataStart holds the offset reached.
        /// </summary>
        private List<byte> ReadData(ref int readDataLength, ref int readDataStart, ref int tryCount, string fileName, DataManagerType dataManagerType)
        {
            int fileDataLength = this.InstrumentInstance.DeviceInstance.GetFileDataLength(dataManagerType, fileName).Result;
            List<byte> recordData = new List<byte>();

            // The body runs once before the length check, so a zero-length file still sends one
            // request, with length 0 when the incoming chunk size is positive.
            do
            {
                if (!IsContinueReading)
                    break;
                // The chunk is PackageCount unless the previous chunk size would run past the end;
                // in that case only the remainder is requested. With a length of 2500 and
                // PackageCount 1024, the requests are 1024 bytes at 0, 1024 at 1024, then 452 at
                // 2048. After that readDataStart is 2500 and the loop ends.
                readDataLength = readDataStart + readDataLength > fileDataLength ? fileDataLength - readDataStart : PackageCount;
                iResponse<string> response = this.InstrumentInstance.DeviceInstance.GetFileData(dataManagerType, fileName, readDataStart, readDataLength);
                if (!VerifyData(ref readDataStart, fileDataLength, recordData, response))
                {
                    // tryCount is never reset after a good chunk, so it counts failures over the
                    // whole file. The fourth failed request ends the read with whatever bytes were
                    // already collected.
                    tryCount++;
                    if (tryCount > 3)
                        break;

                    string msg = iResource.GetString("Common_Retry") + "..." + tryCount;
                    this.Invoke(new MethodInvoker(() =>
                    {
                        tssLab.Text = msg;
                    }));
                    // continue jumps to the while test, and the same offset is requested again,
                    // because a failed VerifyData leaves readDataStart unchanged.
                    continue;
                }
            } while (readDataStart < fileDataLength);
            return recordData;
        }

        /// <summary>
        /// Appends one chunk reply to recordData and advances the offset. A reply not marked
        /// correct returns false and changes nothing.
        /// </summary>
        private bool VerifyData(ref int readDataStart, int fileDataLength, List<byte> recordData, iResponse<string> response)
        {
            if (!response.IsCorrect) return false;
            // Only the first comma-separated field is used; it is Base64 text of the chunk bytes.
            string[] datas = response.Result.Split(new char[] { ',' });
            byte[] bytes = Convert.FromBase64String(datas[0]);
            recordData.AddRange(bytes);
            // The offset moves by the decoded byte count, not by the requested length. A short
            // reply therefore makes the next request start right after the bytes actually
            // received.
            readDataStart += bytes.Length;
            this.Invoke(new MethodInvoker(() =>
            {
                // Progress is bytes received over file length. At 1024 of 2500 the label shows
                // "40.96%", and Convert.ToInt32 rounds 40.96 to 41 for the bar.
                tssLab.Text = DataConverter.Round45((double)(recordData.Count) / (fileDataLength) * 100, 2) + "%";
                tssLab.Owner.Refresh();
                tspMsg.Value = Convert.ToInt32(((double)recordData.Count) / fileDataLength * 100);
            }));
            return true;
        }

        /// <summary>
        /// Writes the snapshot shown in picBoxSnap into a copy of the language-specific Excel
        /// template. The caller must load the matching snapshot first, as ExportAllSnap does
        /// through RefreshSnapData.
        /// </summary>
        private void ExportSnapData(string fileName, SnapShotFileInfo fileInfo)
        {
            string selectedLangCode = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            // The template path is StartupPath, then the culture read from the profile, then
            // Templates, then the runtime type name of the instrument, then Snapshot.xls.
            string tempPath = Application.StartupPath + "\\" + selectedLangCode + "\\Templates\\" + InstrumentInstance.GetType().Name + "\\Snapshot.xls";
            int datacolumn = 1, datarow = 1;
            iNPOIExcelApplication excelHelper = new iNPOIExcelApplication(tempPath);
            List<NPOIValue> _values = new List<NPOIValue>();
            // Column 1 of sheet BaseInfo gets model, serial number, pressure range, version and
            // custom name in rows 1 to 5. Column 3 gets the file's Guid, name and time in rows 1,
            // 2 and 4, leaving row 3 untouched.
            _values.Add(new NPOIValue(datarow, datacolumn, InstrumentInstance.Model));
            _values.Add(new NPOIValue(datarow + 1, datacolumn, InstrumentInstance.SerialNumber));
            _values.Add(new NPOIValue(datarow + 2, datacolumn, InstrumentInstance.PressureRange.ToString()));
            _values.Add(new NPOIValue(datarow + 3, datacolumn, InstrumentInstance.Version.ToString()));
            _values.Add(new NPOIValue(datarow + 4, datacolumn, InstrumentInstance.CustomName));

            _values.Add(new NPOIValue(datarow, datacolumn + 2, fileInfo.Guid));
            _values.Add(new NPOIValue(datarow + 1, datacolumn + 2, fileInfo.Name));
            _values.Add(new NPOIValue(datarow + 3, datacolumn + 2, fileInfo.Time));

            excelHelper.SetDataByLocation(_values, "BaseInfo");
            excelHelper.InsertCommentPicture("Certificate", "Chart1", picBoxSnap.Image);
            // The extension test is case-sensitive, so only ".pdf" takes the PDF path. Any other
            // extension gets the workbook written straight to fileName.
            if (Path.GetExtension(fileName).Equals(".pdf"))
            {
                // For PDF the workbook is first written next to the target with an .xls extension
                // and converted. The intermediate file is then deleted after a 100 ms pause.
                string temPath = Path.ChangeExtension(fileName, "xls");
                excelHelper.WriteToFile(temPath);
                ExportHelper.XLSConvertToPDF(temPath, fileName);
                System.Threading.Thread.Sleep(100);
                File.Delete(temPath);
            }
            else
            {
                excelHelper.WriteToFile(fileName);
            }
        }

        /// <summary>
        /// Snapshots are exported one by one in list order. An exception stops the remaining
        /// exports and is logged and thrown on.
        /// </summary>
        private void ExportAllSnap(bool IsExportAsPDF, string folderPath)
        {
            try
            {
                // Each row is selected and its snapshot reloaded, so that picBoxSnap holds that
                // snapshot's image when ExportSnapData reads it.
                for (int i = 0; i < lstSnapList.Items.Count; i++)
                {
                    lstSnapList.Items[i].Selected = true;
                    var fileInfo = (SnapShotFileInfo)lstSnapList.Items[i].Tag;
                    picBoxSnap.Tag = null;
                    this.RefreshSnapData(fileInfo);
                    // A null Tag means RefreshSnapData did not finish, so that snapshot is skipped
                    // rather than exported with the previous image.
                    if (picBoxSnap.Tag == null)
                        continue;
                    // The name joins custom name, snapshot name and the current local time.
                    // Characters invalid in file names are replaced with "_", and the conflict
                    // check runs against folderPath before the extension is appended.
                    string fileName = string.Format("{0}_{1}_{2}", InstrumentInstance.CustomName, fileInfo.Name, DateTime.Now);
                    fileName = UtilitiesHelper.ReplaceInvalidFileChars(fileName, "_");
                    fileName = UtilitiesHelper.ChangeConflictFileName(fileName, folderPath);
                    if (IsExportAsPDF)
                    {
                        fileName = folderPath + "\\" + fileName + ".pdf";
                    }
                    else
                    {
                        fileName = folderPath + "\\" + fileName + ".xls";
                    }
                    this.ExportSnapData(fileName, fileInfo);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                throw;
            }
        }
        #endregion

        #region Task动作入口
        /// <summary>
        /// lstTask_DoWork.
        /// </summary>
        private void DoWorkTask(object param)
        {
            // Lists the device's DPCEX task catalog. The tab is disabled and a loader shown first.
            // The finally block restores the tab, list and ControlBox on every path, including the
            // early return when the count is below 1.
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    tabTask.Enabled = false;
                    lstTaskList.Items.Clear();
                    lstTaskFoundData.Items.Clear();
                    lstTaskLeftData.Items.Clear();
                    lstTaskList.Visible = false;
                    loadTaskInfo.Visible = true;
                    loadTaskInfo.Active = true;

                }));
                int fileCount = this.InstrumentInstance.GetTaskCount(InstrumentCategory.DPCEX);
                if (fileCount < 1)
                    return;
                List<ListViewItem> lstFiles = new List<ListViewItem>();
                // The catalog is fetched from index 0 for fileCount entries and passed through
                // GetQueryTaskHeader. Rows are built from its output, each with a 1-based index
                // and the TTask in Tag.
                List<TTask> tTasks = this.InstrumentInstance.GetTaskCatalogList(InstrumentCategory.DPCEX, 0, fileCount);
                List<TTask> tTaskHeaders = GetQueryTaskHeader(tTasks);
                int index = 1;
                foreach (var item in tTaskHeaders)
                {
                    ListViewItem listItem = new ListViewItem(new string[] {
                            string.Format("{0}",index),
                            item.Name,
                            item.Sn,
                            item.createDate,
                            item.updateDate});
                    listItem.Tag = item;
                    lstFiles.Add(listItem);
                    index++;
                }

                this.Invoke(new MethodInvoker(() =>
                {
                    // Clear also drops the columns, so the five columns are rebuilt each time.
                    lstTaskList.Clear();
                    lstTaskList.Columns.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    lstTaskList.Columns.Add(iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    lstTaskList.Columns.Add(iResource.GetString("XLH"), 150, HorizontalAlignment.Center);
                    lstTaskList.Columns.Add(iResource.GetString("CreateDate"), 150, HorizontalAlignment.Center);
                    lstTaskList.Columns.Add(iResource.GetString("UpdateDate"), 150, HorizontalAlignment.Center);
                    foreach (ListViewItem itemInner in lstFiles)
                    {
                        lstTaskList.Items.Add(itemInner);
                    }
                    if (lstTaskList.Items.Count > 0)
                    {
                        lstTaskList.Items[0].Selected = true;
                        this.SetControlState(LandDataType.Task, true);
                    }
                    else
                        this.SetControlState(LandDataType.Task, false);
                }));
            }
            catch (Exception ex)
            {
                // On failure a warning is shown through Invoke and the exception is logged; the
                // finally block still restores the controls.
                this.Invoke(new MethodInvoker(() =>
                        {
                            MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"),
                                string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }));
                LogWrapper.Exception(ex);
            }
            finally
            {
                this.Invoke(new MethodInvoker(() =>
                    {
                        loadTaskInfo.Visible = false;
                        loadTaskInfo.Active = false;
                        tabTask.Enabled = true;
                        lstTaskList.Enabled = true;
                        lstTaskList.Visible = true;
                        ControlBox = true;
                    }));

            }
        }
        /// <summary>
        /// DoWork to get the specified record data.
        /// </summary>
        /// <param name="param"></param>
        private void RefreshTaskData(object param)
        {
            // Loads all data of one task, with param as the TTask, into the as-found and as-left
            // tables. The whole body, including GetTaskInstrumentAll, runs inside Invoke on the UI
            // thread. An exception there comes back out of Invoke and is logged by the catch.
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    tabTask.Enabled = false;
                    lstTaskList.Enabled = false;
                    lstTaskFoundData.Visible = false;
                    lstTaskLeftData.Visible = false;
                    loadTaskFoundData.Visible = true;
                    loadTaskFoundData.Active = true;
                    loadTaskLeftData.Visible = true;
                    loadTaskLeftData.Active = true;
                    lstTaskFoundData.Items.Clear();
                    lstTaskLeftData.Items.Clear();
                    // Both result tabs are removed first and re-added only when their result has
                    // data, so a task without as-found or as-left data shows no tab for it.
                    tabControl1.Controls.Remove(tabAsFound);
                    tabControl1.Controls.Remove(tabAsLeft);

                    var objItem = param as TTask;
                    TaskInstrument tInstrument = this.InstrumentInstance.GetTaskInstrumentAll(objItem);
                    SetHeaderInfo(tInstrument);
                    #region Test data.
                    if (tInstrument.AsFoudResult != null && tInstrument.AsFoudResult.Datas.Count > 0)
                    {
                        // One ListView group is made per cycle, loopNum in all, keyed "Cycle1",
                        // "Cycle2" and so on. GetTestData supplies the rows of cycle i, and each
                        // row is placed in its group by looking up that key.
                        for (int i = 0; i < tInstrument.AsFoudResult.runInfo.loopNum; i++)
                        {
                            lstTaskFoundData.Groups.Add(string.Format("Cycle{0}", i + 1),
                                string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                            List<string[]> testData = GetTestData(tInstrument, tInstrument.AsFoudResult, i);
                            foreach (string[] rowData in testData)
                            {
                                ListViewItem fItem = new ListViewItem(rowData, lstTaskFoundData.Groups[string.Format("Cycle{0}", i + 1)]);
                                lstTaskFoundData.Items.Add(fItem);
                            }
                        }
                        tabControl1.Controls.Add(tabAsFound);
                    }

                    if (tInstrument.AsLeftResult != null && tInstrument.AsLeftResult.Datas.Count > 0)
                    {
                        for (int i = 0; i < tInstrument.AsLeftResult.runInfo.loopNum; i++)
                        {
                            lstTaskLeftData.Groups.Add(string.Format("Cycle{0}", i + 1),
                                string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                            List<string[]> testData = GetTestData(tInstrument, tInstrument.AsLeftResult, i);
                            foreach (string[] rowData in testData)
                            {
                                ListViewItem fItem = new ListViewItem(rowData, lstTaskLeftData.Groups[string.Format("Cycle{0}", i + 1)]);
                                lstTaskLeftData.Items.Add(fItem);
                            }
                        }
                        tabControl1.Controls.Add(tabAsLeft);
                    }
                    #endregion
                    // Both tables share the same TaskInstrument in Tag.
                    lstTaskFoundData.Tag = lstTaskLeftData.Tag = tInstrument;
                    lstTaskFoundData.Refresh();
                    lstTaskLeftData.Refresh();
                    tabControl1.Refresh();
                }));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // Hides both loaders, shows the tables and re-enables the list, tab and
                // ControlBox, whether or not loading succeeded.
                this.Invoke(new MethodInvoker(() =>
            {
                loadTaskFoundData.Visible = false;
                loadTaskFoundData.Active = false;
                loadTaskLeftData.Visible = false;
                loadTaskLeftData.Active = false;
                lstTaskFoundData.Visible = true;
                lstTaskLeftData.Visible = true;
                lstTaskList.Enabled = true;
                lstTaskList.Visible = true;
                tabTask.Enabled = true;
                ControlBox = true;
            }));
            }
        }
        #endregion
    }
}
