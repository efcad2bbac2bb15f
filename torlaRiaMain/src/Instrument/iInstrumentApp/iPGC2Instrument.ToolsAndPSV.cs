/*
 * Handles disposal, quick-test export, data logger download and PSV test buttons for the PGC2
 * instrument form. ExportQuickTest fills an Excel template with quick-test results and can turn it
 * into a PDF. GetDataLoggerDatas loads a data logger file from a local cache or reads it from the
 * device in chunks, then parses the text into a DataLoggerStruct. AddAtmosphere parses one
 * atmosphere cell and sets the AtmosphereUnit field. The PSV handlers delete or export entries
 * from lstPSVInfo and reload the list with DoWorkPSV. Progress is shown in tspMsg and tssLab
 * through Invoke, so those updates run on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Selbera.Comm.Devices;
using Selbera.NPOI.Excel;
using Selbera.Comm.Devices.PGC2;
using Selbera.Comm.Devices.PGC2.PSVTest;
using Selbera.Comm.Devices.PGC2.QuickTest;
using Selbera.Domain.CommLogic.Base;
using Selbera.Domain.DataProcessing;
using System.Drawing.Imaging;
using Selbera.Comm.Common.DPI;
using Selbera.Domain;
using System.IO;
using SystemEx.Globalization;
using System.Reflection;
using System.Management;
using System.Threading;
using System.Xml.Serialization;
using torlaRia.Main.Resource;
using torlaRia.Main.Base;
using torlaRia.helper;
using System.Linq.Expressions;

using System.Drawing;
namespace torlaRia.Main.Instrument.iInstrumentApp
{
    using DataConverter = Selbera.Domain.DataProcessing.DataConverter;

    partial class iPGC2Instrument
    {
        /// <summary>        
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only for an explicit dispose; the base class is
            // always called afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 公共工具方法
        /// <summary>
        /// 导出快校数据,并保存到目标文件中
        /// <param name="fileName">目标文件与文件夹</param>
        /// </summary>
        private void ExportQuickTest(string fileName, ListViewItem listViewItem)
        {
            try
            {
                // The culture read from the profile picks the template folder, so each language
                // has its own QuickTest.xls under StartupPath.
                string strLangs = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                string xlsPath = string.Format(@"{0}\{1}\Templates\{2}\QuickTest.xls", Application.StartupPath, strLangs, "iPGC2");
                //写入快校文本
                QuickTestStruct qtStruct = (QuickTestStruct)lstQuickTestData.Tag;
                // Both Tags must already hold the expected types. A wrong type throws
                // InvalidCastException, which the catch below logs and rethrows.
                QuickTestFileInfo fDateInfo = (QuickTestFileInfo)listViewItem.Tag;
                iNPOIExcelApplication xls = new iNPOIExcelApplication(xlsPath);
                // In NPOIValue the first number is the row and the second is the column, as the
                // Certificate block shows. There the row comes from GetSheetLastRowNumber. Base
                // info goes into rows 1 to 8 of column 1 on the BaseInfo sheet.
                int iPGCDutLocation = 1;
                int index = 1;
                List<NPOIValue> dutValueList = new List<NPOIValue>();
                dutValueList.Add(new NPOIValue(iPGCDutLocation, index, fDateInfo.ID));
                dutValueList.Add(new NPOIValue(iPGCDutLocation + 1, index, fDateInfo.Name));
                dutValueList.Add(new NPOIValue(iPGCDutLocation + 2, index, fDateInfo.SN));
                dutValueList.Add(new NPOIValue(iPGCDutLocation + 3, index, fDateInfo.Category));
                dutValueList.Add(new NPOIValue(iPGCDutLocation + 4, index, fDateInfo.Operator));
                dutValueList.Add(new NPOIValue(iPGCDutLocation + 5, index, fDateInfo.ExecuteDateTime));
                dutValueList.Add(new NPOIValue(iPGCDutLocation + 6, index, qtStruct.QuickTestTaskInfo.QuickTestTaskData.Temperature));
                dutValueList.Add(new NPOIValue(iPGCDutLocation + 7, index, qtStruct.QuickTestTaskInfo.QuickTestTaskData.Humidity));
                xls.SetDataByLocation(dutValueList, "BaseInfo");
                // Certificate data is appended below the template's last row. If that row is 5,
                // the header row goes to 6, the DUT values to 7, the point headers to 8, and the
                // points start at 9.
                int dutLocation = xls.GetSheetLastRowNumber("Certificate") + 1;
                List<NPOIValue> valueList = new List<NPOIValue>();
                valueList.Add(new NPOIValue(dutLocation, 0, qtStruct.QuickTestDUTInfo.QuickTestDUTHeader.Tolerance));
                valueList.Add(new NPOIValue(dutLocation + 1, 0, qtStruct.QuickTestDUTInfo.QuickTestDUTData.Tolerance));
                // Picker DUTs write setpoint and repeatability deviation into columns 1 and 2. All
                // other categories write only the maximum error into column 1.
                if (qtStruct.QuickTestDUTInfo.QuickTestDUTData.Category == QuickTestDUTType.Picker)
                {

                    valueList.Add(new NPOIValue(dutLocation, 1, qtStruct.QuickTestDUTInfo.QuickTestDUTHeader.SetpointDeviation));
                    valueList.Add(new NPOIValue(dutLocation, 2, qtStruct.QuickTestDUTInfo.QuickTestDUTHeader.RepeatabilityDeviation));
                    valueList.Add(new NPOIValue(dutLocation + 1, 1, qtStruct.QuickTestDUTInfo.QuickTestDUTData.SetpointDeviation));
                    valueList.Add(new NPOIValue(dutLocation + 1, 2, qtStruct.QuickTestDUTInfo.QuickTestDUTData.RepeatabilityDeviation));
                }
                else
                {
                    valueList.Add(new NPOIValue(dutLocation, 1, qtStruct.QuickTestDUTInfo.QuickTestDUTHeader.MaxError));
                    valueList.Add(new NPOIValue(dutLocation + 1, 1, qtStruct.QuickTestDUTInfo.QuickTestDUTData.MaxError));
                }

                valueList.Add(new NPOIValue(dutLocation + 2, 0, qtStruct.QuickTestHeader.Input));
                valueList.Add(new NPOIValue(dutLocation + 2, 1, qtStruct.QuickTestHeader.Output));
                valueList.Add(new NPOIValue(dutLocation + 2, 2, qtStruct.QuickTestHeader.Error));
                // The loop runs over the Input count and indexes Output and Error the same way, so
                // those lists must be at least as long as Input.
                for (int i = 0; i < qtStruct.QuickTestData.Input.Count; i++)
                {
                    valueList.Add(new NPOIValue(dutLocation + 3 + i, 0, qtStruct.QuickTestData.Input[i]));
                    valueList.Add(new NPOIValue(dutLocation + 3 + i, 1, qtStruct.QuickTestData.Output[i]));
                    valueList.Add(new NPOIValue(dutLocation + 3 + i, 2, qtStruct.QuickTestData.Error[i]));
                }
                xls.SetDataByLocation(valueList, "Certificate");

                // The extension test is an exact, case-sensitive match with ".pdf". Any other name
                // gets the workbook written directly.
                if (Path.GetExtension(fileName).Equals(".pdf"))
                {
                    //获取文件名
                    string xlsFileName = Path.ChangeExtension(fileName, "xls");
                    //创建一个新的xls文件
                    xls.WriteToFile(xlsFileName);
                    // The workbook is first written beside the target with an .xls extension, then
                    // converted, and removed after a 100 ms pause. An existing file with that name
                    // is overwritten and then deleted.
                    ExportHelper.XLSConvertToPDF(xlsFileName,fileName);
                    Thread.Sleep(100);
                    File.Delete(xlsFileName);
                }
                else
                {
                    xls.WriteToFile(fileName);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and thrown on, so the caller is told that the export failed.
                LogWrapper.Exception(e);
                throw;
            }
        }
        /// <summary>
        /// 获取压力数据信息
        /// </summary>
        /// <param name="fileInfo">文件结构</param>
        public DataLoggerStruct GetDataLoggerDatas(DataLoggerFileInfo fileInfo, int readDataStart = 0, int readDataLength = 720)
        {
            // tryCount counts failed chunk reads over the whole download and is never reset after
            // a success. The fourth failure in total ends the loop with whatever data was read so
            // far.
            int tryCount = 0;

            DataLoggerStruct dataLoggerDataInfo = new DataLoggerStruct();
            dataLoggerDataInfo.DataLoggerFileInfo = fileInfo;
            // The cache folder is keyed by the file Guid. The data and the image are stored apart,
            // so either one can exist without the other.
            string dataPath = Path.Combine(GlobalParameters.CacheData, "PGC2", fileInfo.Guid, "data");
            string imagePath = Path.Combine(GlobalParameters.CacheData, "PGC2", fileInfo.Guid, "img.png");
            string strInfo = string.Empty;
            try
            {
                // The device length is fetched even when the cache exists. Further down it is
                // compared with the byte count to decide whether the download was complete enough
                // to cache.
                int fileDataLength = InstrumentInstance.GetFileDataLength(DataManagerType.DataLogger, FileType.Data, fileInfo.Guid);
                this.Invoke(new MethodInvoker(() => { tspMsg.Visible = true; tssLab.Text = "0.00%"; tssLab.Owner.Refresh(); tspMsg.Value = Convert.ToInt32(0d / fileDataLength * 100d); }));
                List<byte> recordData = new List<byte>();
                if (File.Exists(dataPath))
                {
                    // With a cached data file the device is not read at all; the image is loaded
                    // only if it was cached too.
                    recordData = File.ReadAllBytes(dataPath).ToList();
                    if (File.Exists(imagePath))
                    {
                        // The image is copied into a new Bitmap and the original is disposed,
                        // because an Image from FromFile keeps its file locked until disposed.
                        // Without the copy, a later save or delete of img.png would fail.
                        Image image = Image.FromFile(imagePath);
                        Image localImage = new Bitmap(image);
                        image.Dispose();
                        dataLoggerDataInfo.DataLoggerImage = localImage;
                    }
                }
                else
                {
                    do
                    {
                        // Chunks are 720 bytes, except the last. With a length of 1000 and a start
                        // of 720, the sum 1440 exceeds 1000, so 280 bytes are requested. A
                        // caller-supplied length only affects this end test on the first pass:
                        // with a start of 0 and a length of 100 against 1000, the request is still
                        // 720.
                        readDataLength = readDataStart + readDataLength > fileDataLength ? fileDataLength - readDataStart : 720;
                        iResponse<string> response = ((PGC2Base)InstrumentInstance.DeviceInstance).GetFileData(DataManagerType.DataLogger, FileType.Data, fileInfo.Guid, readDataStart, readDataLength);
                        // A failed response leaves readDataStart unchanged. The continue therefore
                        // jumps to the loop condition and retries the same offset.
                        if (!response.IsCorrect)
                        {
                            tryCount++;
                            if (tryCount > 3)
                            {
                                break;
                            }
                            this.Invoke(new MethodInvoker(() => { tssLab.Text = string.Format("{0}...{1}", iResource.GetString("Common_Retry"), tryCount); }));
                            continue;
                        }
                        // The response text is split on commas, and only its first field is
                        // Base64-decoded. The offset advances by the decoded length, not the
                        // requested one.
                        string[] strArray = response.Result.Split(new char[] { ',' });
                        byte[] buffers = Convert.FromBase64String(strArray[0]);
                        recordData.AddRange(buffers);
                        readDataStart += buffers.Length;
                        this.Invoke(new MethodInvoker(() => { tssLab.Text = DataConverter.Round45((recordData.Count * 1.0 / fileDataLength) * 100, 2) + "%"; tssLab.Owner.Refresh(); tspMsg.Value = Convert.ToInt32((recordData.Count * 1.0 / fileDataLength) * 100); }));
                    } while (readDataStart < fileDataLength);
                    // The image length is taken from the response Result without checking
                    // IsCorrect. A zero length skips the image download.
                    int imageLength = ((PGC2Base)InstrumentInstance.DeviceInstance).GetFileDataLength(DataManagerType.DataLogger, FileType.Image, fileInfo.Guid).Result;
                    if (imageLength != 0)
                    {
                        try
                        {
                            List<byte> recordImage = new List<byte>();
                            int imageStart = 0;
                            int imageTryCount = 0;
                            // Image chunks use DefaultReadSize instead of the 720-byte data chunk.
                            readDataLength = DefaultReadSize;
                            do
                            {
                                readDataLength = imageStart + readDataLength > imageLength ? imageLength - imageStart : DefaultReadSize;
                                byte[] buffers = ((PGC2Base)InstrumentInstance.DeviceInstance).GetDataManagerImageBuffers(DataManagerType.DataLogger, fileInfo.Guid, imageStart, readDataLength);
                                // A null or empty buffer counts as a failed try; the fourth such
                                // try stops the loop. Failures are counted over the whole image
                                // and not reset after good chunks.
                                if (buffers != null && buffers.Length > 0)
                                {
                                    recordImage.AddRange(buffers);
                                    imageStart += buffers.Length;
                                }
                                else if (++imageTryCount > 3)
                                {
                                    break;
                                }
                                this.Invoke(new MethodInvoker(() => { tssLab.Text = string.Format(iResource.GetString("ConpletedDataExportPictures"), DataConverter.Round45((recordImage.Count * 1.0 / imageLength) * 100, 2) + "%"); tssLab.Owner.Refresh(); tspMsg.Value = Convert.ToInt32((recordImage.Count * 1.0 / imageLength) * 100); }));
                            }
                            while (imageStart < imageLength);

                            // The stream is left open, since GDI+ needs the source stream for as
                            // long as the Image created from it is in use. If the bytes are
                            // incomplete, FromStream throws; the inner catch logs it and leaves
                            // the image null.
                            MemoryStream imageStream = new MemoryStream(recordImage.ToArray(), 0, recordImage.ToArray().Length);
                            dataLoggerDataInfo.DataLoggerImage = Image.FromStream(imageStream);
                        }
                        catch (Exception imageEx)
                        {
                            LogWrapper.Exception(imageEx);
                        }
                    }
                }

                // The string "46" selects UTF-8 text with comma-separated fields. Any other value
                // decodes the bytes as UTF-16 with tab-separated fields, where numbers use a comma
                // decimal that is turned into a dot before conversion.
                bool isDot = fileInfo.DecimalSymbolIndex.Equals("46");
                if (!isDot)
                    strInfo = Encoding.Unicode.GetString(recordData.ToArray());
                else
                    strInfo = Encoding.UTF8.GetString(recordData.ToArray());
                // NUL characters and line feeds are removed, and the text is split on carriage
                // returns, so each record must end with CR.
                string[] fileInfoArray = strInfo.Replace("\0", "").Trim().Replace("\n", "").Split(new char[] { '\r' });
                // The first record is the header: date, pressure range, temperature and an
                // optional fourth field. A header with fewer than three fields throws, and the
                // catch returns the struct as filled so far.
                string[] firstLine = fileInfoArray[0].Split(new char[] { isDot ? ',' : '\t' });
                dataLoggerDataInfo.DataLoggerHeader.DataDate = firstLine[0];
                dataLoggerDataInfo.DataLoggerHeader.PressureRange = firstLine[1];
                dataLoggerDataInfo.DataLoggerHeader.Temperature = firstLine[2];
                if (firstLine.Count() > 3)
                {
                    dataLoggerDataInfo.DataLoggerHeader.ElectricRange = firstLine[3];
                }
                dataLoggerDataInfo.DataLoggerData.DataDate = new List<string>();
                dataLoggerDataInfo.DataLoggerData.PressureValue = new List<double>();
                dataLoggerDataInfo.DataLoggerData.TempratureValue = new List<double>();
                dataLoggerDataInfo.DataLoggerData.ElectricValue = new List<double>();
                dataLoggerDataInfo.DataLoggerData.Atmosphere = new List<double>();
                // Data records start at index 1. Each record needs at least three fields, or the
                // catch ends parsing.
                for (int i = 1; i < fileInfoArray.Length; i++)
                {
                    string[] itemDataArray = fileInfoArray[i].Split(new char[] { isDot ? ',' : '\t' });
                    dataLoggerDataInfo.DataLoggerData.DataDate.Add(itemDataArray[0]);//记录时间
                    dataLoggerDataInfo.DataLoggerData.PressureValue.Add(DataConverter.ICStringToDouble(isDot ? itemDataArray[1] : itemDataArray[1].Replace(",", ".")));//压力值
                    dataLoggerDataInfo.DataLoggerData.TempratureValue.Add(DataConverter.ICStringToDouble(isDot ? itemDataArray[2] : itemDataArray[2].Replace(",", ".")));//温度值
                    if (firstLine.Count() > 3)
                    {
                        // A fourth header field starting with "ATM" marks column 3 as atmosphere.
                        // Otherwise column 3 holds the electric value.
                        if (firstLine[3].StartsWith("ATM"))
                            AddAtmosphere(dataLoggerDataInfo, i,itemDataArray,3, isDot);
                        else dataLoggerDataInfo.DataLoggerData.ElectricValue.Add(DataConverter.ICStringToDouble(isDot ? itemDataArray[3] : itemDataArray[3].Replace(",", ".")));//电流值
                    }
                    // A fifth column is read as atmosphere only when both the header and this
                    // record have more than four fields.
                    if (firstLine.Count() > 4 && itemDataArray.Count()>4)
                    {
                        AddAtmosphere(dataLoggerDataInfo, i, itemDataArray, 4, isDot);
                    }
                }

                string cacheFile = Path.Combine(GlobalParameters.CacheData, "PGC2", fileInfo.Guid);
                if (!Directory.Exists(cacheFile))
                {
                    Directory.CreateDirectory(cacheFile);
                }
                // Files are cached only when the byte count equals the device length, so a
                // download cut short by retries is never saved. Files already present are not
                // rewritten.
                if (recordData.Count == fileDataLength)
                {
                    if (!File.Exists(dataPath))
                    {
                        using (FileStream fs = File.Create(dataPath))
                        {
                            fs.Write(recordData.ToArray(), 0, recordData.Count);
                            fs.Flush(true);
                        }
                    }
                    if (!File.Exists(imagePath))
                    {
                        if (dataLoggerDataInfo.DataLoggerImage != null)
                        {
                            dataLoggerDataInfo.DataLoggerImage.Save(imagePath);
                        }
                    }
                }
                return dataLoggerDataInfo;
            }
            catch (Exception ex)
            {
                // The cached files are removed so that a cache that fails to parse is downloaded
                // again next time. The first 480 characters of the decoded text are logged, and
                // the partly filled struct is returned instead of throwing.
                if (File.Exists(dataPath))
                    File.Delete(dataPath);
                if (File.Exists(imagePath))
                    File.Delete(imagePath);
                LogWrapper.Exception(ex);
                if (strInfo.Length > 500)
                {
                    LogWrapper.Fatal(strInfo.Substring(0, 480));
                }
                else
                {
                    LogWrapper.Fatal(strInfo);
                }
                return dataLoggerDataInfo;
            }
        }
        /// <summary>
        /// Takes the part of the cell before any '@' and strips ".a", "H2" and "ft2", so the 2 in a
        /// unit name is not kept as a digit. All remaining characters other than digits and the
        /// decimal symbol are then removed. For "10.0inH2O" in dot mode, the value is 10.0.
        /// </summary>
        private void AddAtmosphere(DataLoggerStruct fileStruct, int index, string[] itemData, int itemDataIndex, bool isDot)
        {
            string atmos = null;
            if (itemData[itemDataIndex].Contains("@"))
                atmos = itemData[itemDataIndex].Split(new char[] { '@' }).First();
            else
                atmos = itemData[itemDataIndex];
            atmos = System.Text.RegularExpressions.Regex.Replace(atmos.Replace(".a", "").Replace("H2", "").Replace("ft2", ""), isDot ? @"[^\d.\d]" : @"[^\d,\d]", "");//ATM
            // On the first data record the unit is the raw cell without the number, trimmed and
            // without ".a". For "10.0inH2O" that gives "inH2O". StartsWith here compares the given
            // text literally.
            if (index == 1 && !itemData[itemDataIndex].Replace(atmos, "").StartsWith(@"[^\d]"))
            {
                this.AtmosphereUnit = itemData[itemDataIndex].Replace(atmos, "").Trim().Replace(".a", "");
            }
            fileStruct.DataLoggerData.Atmosphere.Add(DataConverter.ICStringToDouble(isDot ? atmos : atmos.Replace(",", ".")));
        }
        #endregion
        #region PSV测试相关代码
        /// <summary>
        /// Only the first selected item is deleted, even when several are selected. The list is
        /// reloaded afterwards.
        /// </summary>
        private void btnDeletePSV_Click(object sender, EventArgs e)
        {
            if (lstPSVInfo.SelectedItems.Count == 0)
            {
                MessageBox.Show(iResource.GetString("PleaseSelectTheDataToDelete"), iResource.GetString("Message_Info"), MessageBoxButtons.OK);
            }
            else
            {
                DialogResult result = MessageBox.Show(iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    if (lstPSVInfo.SelectedIndices.Count > 0)
                    {
                        try
                        {
                            this.Cursor = Cursors.WaitCursor;
                            PSVTestFileInfo pData = (PSVTestFileInfo)lstPSVInfo.SelectedItems[0].Tag;
                            if (InstrumentInstance.DeleteFileByGuid(pData.Guid, DataManagerType.PSVTest))
                            {
                                MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            this.Cursor = Cursors.Arrow;
                            DoWorkPSV(null);
                        }
                        catch (Exception ex)
                        {
                            LogWrapper.Exception(ex);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The finally block resets the cursor and reloads the list on every path, including when
        /// the user answers No.
        /// </summary>
        private void btnDeleteAllPSV_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    bool allDeleted = true;
                    foreach (ListViewItem lstView in lstPSVInfo.Items)
                    {
                        PSVTestFileInfo pData = (PSVTestFileInfo)lstView.Tag;
                        // The non-short-circuit & still calls DeleteFileByGuid for every item
                        // after a failure. Any single failure makes the final message a warning.
                        allDeleted = allDeleted & InstrumentInstance.DeleteFileByGuid(pData.Guid, DataManagerType.PSVTest);
                    }
                    if (allDeleted)
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                DoWorkPSV(null);
            }
        }
        /// <summary>
        /// Exports only the first selected item, through ExportCommon.
        /// </summary>
        private void btnExportPSV_Click(object sender, EventArgs e)
        {
            if (lstPSVInfo.SelectedItems.Count == 0)
            {
                MessageBox.Show(iResource.GetString("PleaseSelectTheDataToExport"), iResource.GetString("Message_Info"), MessageBoxButtons.OK);
            }
            else ExportCommon(DataManagerType.PSVTest, lstPSVInfo.SelectedItems[0]);
        }
        /// <summary>
        /// Both lists are disabled during the export and re-enabled in finally, even when the
        /// export throws.
        /// </summary>
        private void btnExportAllPSV_Click(object sender, EventArgs e)
        {
            try
            {
                lstPSVInfo.Enabled = false;
                lstPSVData.Enabled = false;
                ExportAllCommon(DataManagerType.PSVTest, false);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                lstPSVInfo.Enabled = true;
                lstPSVData.Enabled = true;
            }
        }
        #endregion
    }
}
