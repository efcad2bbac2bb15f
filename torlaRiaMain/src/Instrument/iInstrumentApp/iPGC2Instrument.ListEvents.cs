/*
 * Handles the events behind the instrument window's data lists, covering export, deletion and
 * selection of leak-test, quick-test and valve-vent (PSV) records, and loads the data-logger file
 * list from the device. Single-record exports go through ExportCommon, which asks for a target
 * path and hands off by DataManagerType to a per-type exporter. ExportPSVData fills an .xls
 * template through NPOI cell values, spreads the table rows over copied sheets, and converts the
 * workbook to PDF when needed. Delete handlers call InstrumentInstance.DeleteFileByGuid and then
 * reload their list through DoWorkLeak or DoWorkTask. WorkLoggerExport is written to run on a
 * worker thread and sends every control change through Invoke, while DoWorkLogger repeats it on
 * failure.
 */
using Aspose.Cells;
using torlaRia.helper;
using torlaRia.Main.Base;
using torlaRia.Main.Common.Btn;
using torlaRia.Main.Common.Tip;
using torlaRia.Main.Instrument.iInstrumentCommon;
using torlaRia.Main.Instrument.iInstrumentCommon.Message;
using torlaRia.Main.Instrument.iUSBDevice;
using torlaRia.Main.License;
using torlaRia.Main.MessageManager;
using torlaRia.Main.Resource;
using torlaRia.Main.Safety;
using torlaRia.Main.Setting.Timer;
using torlaRia.Main.User.Permission;
using torlaRia.Main.User.UserDAL;
using torlaRia.Main.VersionAndUpdate;
using torlaRia.UILib;
using torlaRia.UILib.Base;
using torlaRia.UILib.Tip;
using torlaRia.UILib.Tools;
using torlaRia.UILib.UserControl;
using torlaRia.UILib.UserControl.ChildGourp;
using torlaRia.UILib.UserControl.Sheet;
using torlaRia.UILib.UserControl.Sheet.Data;
using torlaRia.UILib.UserControl.Window;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Selbera.Comm.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.PGC2;
using Selbera.Comm.Devices.PGC2.APC2WithPGC2;
using Selbera.Comm.Devices.PGC2.HPCWithPGC2;
using Selbera.Comm.Devices.PGC2.NewCommand;
using Selbera.Comm.Devices.PGC2.PSVTest;
using Selbera.Comm.Devices.PGC2.QuickTest;
using Selbera.Comm.Devices.PGC2.SwitchTest;
using Selbera.Comm.Devices.PGC2.Task;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.NPOI.Excel;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    using DataConverter = Selbera.Domain.DataProcessing.DataConverter;

    public partial class iPGC2Instrument : Form
    {
        /// <summary>
        /// 导出选中的泄漏测试数据
        /// </summary>
        private void btnExportLeak_Click(object sender, EventArgs e)
        {
            // The finally block restores the cursor and re-enables both controls on every path,
            // including the early return when nothing is selected.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                tabLogging.Enabled = false;
                lstLeakInfo.Enabled = false;
                // The selection check comes after the controls are disabled, so the finally block
                // is what turns them back on when it returns.
                if (lstLeakInfo.SelectedItems.Count == 0)
                {
                    MessageBox.Show(iResource.GetString("PleaseSelectTheDataToExport"),
                                iResource.GetString("Message_Info"), MessageBoxButtons.OK);
                    return;
                }
                // Only the first selected item is exported. ExportCommon catches and logs its own
                // exceptions, so this catch mainly guards the cursor and control changes.
                ExportCommon(DataManagerType.LeakTest, lstLeakInfo.SelectedItems[0]);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                tabLogging.Enabled = true;
                lstLeakInfo.Enabled = true;
            }
        }

        /// <summary>
        /// 导出泄漏数据表格和图表
        /// </summary>
        private void btnExporAlltLeak_Click(object sender, EventArgs e)
        {
            try
            {
                // Both leak lists stay disabled while ExportAllCommon runs, so the user cannot
                // change the selection mid-export.
                lstLeakInfo.Enabled = false;
                lstLeakData.Enabled = false;
                ExportAllCommon(DataManagerType.LeakTest, false);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                lstLeakInfo.Enabled = true;
                lstLeakData.Enabled = true;
            }
        }

        /// <summary>
        /// 删除泄漏测试的数据表格和图表
        /// </summary>
        private void btnDeleteLeak_Click(object sender, EventArgs e)
        {
            // This handler has no try around the prompts. Only the delete and reload steps inside
            // the Yes branch are guarded.
            if (lstLeakInfo.SelectedItems.Count == 0)
            {
                MessageBox.Show(iResource.GetString("PleaseSelectTheDataToDelete"),
                                iResource.GetString("Message_Info"), MessageBoxButtons.OK);
            }
            else
            {
                DialogResult dr = MessageBox.Show(iResource.GetString("MSGDeleteLogger"), "",
                               MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // SelectedIndices is checked again after the modal prompt, before the first
                // selected item is read.
                if (dr == DialogResult.Yes && lstLeakInfo.SelectedIndices.Count > 0)
                {
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        // The item's Tag is cast to LeakTestFileInfo. An item holding another Tag
                        // type throws InvalidCastException, which the catch below logs.
                        LeakTestFileInfo fileInfo = (LeakTestFileInfo)lstLeakInfo.SelectedItems[0].Tag;
                        if (InstrumentInstance.DeleteFileByGuid(fileInfo.Guid, DataManagerType.LeakTest))
                        {
                            MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        this.Cursor = Cursors.Arrow;
                        // The list is reloaded after the result message closes, whether the delete
                        // succeeded or not, so it reflects the device's current files.
                        DoWorkLeak(null);
                    }
                    catch (Exception ex)
                    {
                        LogWrapper.Exception(ex);
                    }
                }
            }
        }

        /// <summary>
        /// 删除所有数据表格和图表
        /// </summary>
        private void btnDeleteAllLeak_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block reloads the list even when the user answers No or an exception
                // is logged.
                DialogResult dr = MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), "",
                               MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    bool allDeleted = true;
                    // Every item in the list is deleted, not just the selected ones.
                    foreach (ListViewItem fileItem in lstLeakInfo.Items)
                    {
                        LeakTestFileInfo fileInfo = (LeakTestFileInfo)fileItem.Tag;
                        // Deleting continues past failures. allDeleted ends false if any delete
                        // fails, and the single message reports the combined result. An empty list
                        // leaves allDeleted true, so the success message is shown.
                        allDeleted &= InstrumentInstance.DeleteFileByGuid(fileInfo.Guid, DataManagerType.LeakTest);
                    }
                    if (allDeleted)
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"),
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
                DoWorkLeak(null);
            }
        }

        /// <summary>
        /// 选中泄漏测试
        /// </summary>
        private void lstLeakList_SelectedIndexChanged(object sender, EventArgs e)
        {
            //解决切换时导致程序卡顿
            if (IsExportingAll) return;
            // Unlike the quick-test and PSV handlers, this method does not set the cursor back to
            // Arrow before returning.
            this.Cursor = Cursors.WaitCursor;
            if (lstLeakInfo.SelectedIndices.Count > 0)
            {
                // The detail rows are cleared on the UI thread before the worker starts. The
                // worker receives the first selected item's Tag object as its parameter.
                lstLeakData.Items.Clear();
                Thread thread = new Thread(new ParameterizedThreadStart(RefreshLeakData));
                // The worker thread gets the current UI culture, so culture-dependent formatting
                // and resource lookups on it match the interface.
                thread.CurrentUICulture = CultureInfo.CurrentUICulture;
                thread.Name = "RefreshLeakData";
                // A new thread starts on each selection change. Nothing here waits for or cancels
                // a thread started by an earlier selection.
                thread.Start(lstLeakInfo.SelectedItems[0].Tag);
            }
        }

        /// <summary>
        /// 选中快速测试
        /// </summary>
        private void lstQuickTestList_SelectedIndexChanged(object sender, EventArgs e)
        {
            //解决切换时导致程序卡顿
            if (IsExportingAll) return;
            this.Cursor = Cursors.WaitCursor;

            // With no selection, the detail list is left as it was and only the cursor is toggled.
            if (lstQuickTestInfo.SelectedIndices.Count > 0)
            {
                lstQuickTestData.Items.Clear();
                Thread thread = new Thread(new ParameterizedThreadStart(RefreshQuickTestData));
                thread.CurrentUICulture = CultureInfo.CurrentUICulture;
                thread.Name = "RefreshQuickTestData";
                thread.Start(lstQuickTestInfo.SelectedItems[0].Tag);
            }

            // The cursor goes back to Arrow as soon as the thread has started, not when loading
            // finishes.
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// 选中阀排气测试
        /// </summary>
        private void lstPSVInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            //解决切换时导致程序卡顿
            if (IsExportingAll) return;
            this.Cursor = Cursors.WaitCursor;

            if (lstPSVInfo.SelectedIndices.Count > 0)
            {
                lstPSVData.Items.Clear();
                Thread thread = new Thread(new ParameterizedThreadStart(RefreshPSVData));
                thread.CurrentUICulture = CultureInfo.CurrentUICulture;
                thread.Name = "RefreshPSVData";
                thread.Start(lstPSVInfo.SelectedItems[0].Tag);
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// 泄漏列表列宽改变
        /// </summary>
        private void lstLeakList_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Cancelling the change and setting NewWidth back to the current width keeps every
            // column at its designed width.
            if (e.ColumnIndex >= 0)
            {
                e.Cancel = true;
                e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
            }
        }

        /// <summary>
        /// 泄漏列表 控制删除和导出按钮
        /// </summary>
        private void lstLeakList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // All four buttons follow the IsSelected state of the item whose selection changed.
            // Clearing the selection therefore also disables Delete All and Export All.
            btnDeleteLeak.Enabled = btnDeleteAllLeak.Enabled = btnExportLeak.Enabled = btnExportAllLeak.Enabled = e.IsSelected;
        }

        /// <summary>
        /// 导出任务
        /// </summary>
        private void btnExportTask_Click(object sender, EventArgs e)
        {
            // Unlike the leak export, no cursor or control changes are made here. ExportCommon
            // logs any failure itself.
            if (lstQuickTestInfo.SelectedItems.Count == 0)
            {
                MessageBox.Show(iResource.GetString("PleaseSelectTheDataToExport"),
                                iResource.GetString("Message_Info"), MessageBoxButtons.OK);
            }
            else
                ExportCommon(DataManagerType.QuickTest, lstQuickTestInfo.SelectedItems[0]);
        }

        /// <summary>
        /// 导出所有任务
        /// </summary>
        private void btnExportAllTask_Click(object sender, EventArgs e)
        {
            try
            {
                lstQuickTestInfo.Enabled = false;
                lstQuickTestData.Enabled = false;
                // The quick-test lists stay disabled for the whole ExportAllCommon call and are
                // re-enabled in finally.
                ExportAllCommon(DataManagerType.QuickTest, false);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                lstQuickTestInfo.Enabled = true;
                lstQuickTestData.Enabled = true;
            }
        }

        /// <summary>
        /// 删除任务
        /// </summary>
        private void btnDeleteTask_Click(object sender, EventArgs e)
        {
            if (lstQuickTestInfo.SelectedItems.Count == 0)
            {
                MessageBox.Show(iResource.GetString("PleaseSelectTheDataToDelete"),
                                iResource.GetString("Message_Info"), MessageBoxButtons.OK);
            }
            else
            {
                DialogResult dr = MessageBox.Show(iResource.GetString("MSGDeleteLogger"), "",
                               MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes && lstQuickTestInfo.SelectedIndices.Count > 0)
                {
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        QuickTestFileInfo fileInfo = (QuickTestFileInfo)lstQuickTestInfo.SelectedItems[0].Tag;
                        // Quick-test records are deleted by their ID field, whereas leak records
                        // use Guid.
                        if (InstrumentInstance.DeleteFileByGuid(fileInfo.ID, DataManagerType.QuickTest))
                        {
                            MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        this.Cursor = Cursors.Arrow;
                        // DoWorkTask reloads the quick-test list so the deleted entry disappears.
                        DoWorkTask(null);
                    }
                    catch (Exception ex)
                    {
                        LogWrapper.Exception(ex);
                    }
                }
            }
        }

        /// <summary>
        /// 删除所有任务
        /// </summary>
        private void btnDeleteAllTask_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult dr = MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), "",
                               MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    // As in the leak version, the flag is combined with &= so a failed delete does
                    // not stop the rest. An empty list still reports success.
                    this.Cursor = Cursors.WaitCursor;
                    bool allDeleted = true;
                    foreach (ListViewItem fileItem in lstQuickTestInfo.Items)
                    {
                        QuickTestFileInfo fileInfo = (QuickTestFileInfo)fileItem.Tag;
                        allDeleted &= InstrumentInstance.DeleteFileByGuid(fileInfo.ID, DataManagerType.QuickTest);
                    }
                    if (allDeleted)
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"),
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
                // The reload runs in finally, so the list is refreshed even if the user declined
                // or a delete threw.
                DoWorkTask(null);
            }
        }

        /// <summary>
        /// 初始化界面按钮
        /// </summary>
        private void InitializeUI(iInstrument inst)
        {
            SetStyle("Azure");
            // The 'as' cast yields null for any instrument that is not an iPGC2, and the next line
            // would then throw NullReferenceException.
            InstrumentInstance = inst as iPGC2;
            // The custom gauge name is stored in the profile under the "GaugeName" section, keyed
            // by serial number. A null or empty entry falls back to the serial, giving a title of
            // "Model (serial)".
            string name = iProfile.GetValue("GaugeName", InstrumentInstance.SerialNumber, GlobalParameters.ProfileFilePath);
            GaugeName = string.IsNullOrEmpty(name) ? InstrumentInstance.SerialNumber : name;
            Text = string.Format("{0} ({1})", InstrumentInstance.Model, GaugeName);

            // All twelve list buttons start disabled. WorkLoggerExport and the
            // ItemSelectionChanged handlers turn them on once data is present or selected.
            btnDelete.Enabled = false;
            btnDeleteAll.Enabled = false;
            btnExport.Enabled = false;
            btnExportAll.Enabled = false;
            btnDeleteLeak.Enabled = false;
            btnDeleteAllLeak.Enabled = false;
            btnExportLeak.Enabled = false;
            btnExportAllLeak.Enabled = false;
            btnDeleteTask.Enabled = false;
            btnDeleteAllTask.Enabled = false;
            btnExportTask.Enabled = false;
            btnExportAllTask.Enabled = false;
        }

        /// <summary>
        /// Asks for a destination file, runs the exporter that matches dataType, then offers to
        /// open the result. Exceptions are logged and not rethrown, so callers see no failure.
        /// </summary>
        private void ExportCommon(DataManagerType dataType, ListViewItem listViewItem)
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                //添加打开默认目录
                string DefaultFilePath = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                // The configured default folder is used only if it exists. Otherwise the dialog
                // opens at its own default location.
                if (System.IO.Directory.Exists(DefaultFilePath))
                {
                    dialog.InitialDirectory = DefaultFilePath;
                }
                // The filter string holds two display/pattern pairs, offering .xls and .pdf as the
                // only file types.
                dialog.Filter = "*.xls|*.xls|*.pdf|*.pdf";
                string gaugeName = iProfile.GetValue("GaugeName", InstrumentInstance.SerialNumber, GlobalParameters.ProfileFilePath);
                if (String.IsNullOrEmpty(gaugeName))
                {
                    gaugeName = InstrumentInstance.SerialNumber;
                }

                // The suggested name is gauge name plus timestamp. "hh" is the 12-hour hour, so
                // 13:05:09 is written as 010509.
                dialog.FileName = string.Format("{0}_{1}", gaugeName, DateTime.Now.ToString("yyyyMMddhhmmss"));
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // For a PDF target the Office components are checked first. If the check
                    // fails, the method returns without exporting or prompting.
                    if (Path.GetExtension(dialog.FileName).Equals(".pdf"))
                    {
                        //支持导出PDF格式
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                        {
                            return;
                        }
                    }
                    // A dataType with no case here writes nothing, yet the open prompt below still
                    // appears.
                    switch (dataType)
                    {
                        case DataManagerType.LeakTest:
                            ExportLeakData(dialog.FileName, listViewItem);
                            break;
                        case DataManagerType.DataLogger:
                            ExportDataLogger(dialog.FileName, listViewItem);
                            break;
                        case DataManagerType.QuickTest:
                            ExportQuickTest(dialog.FileName, listViewItem);
                            break;
                        case DataManagerType.PSVTest:
                            ExportPSVData(dialog.FileName, listViewItem);
                            break;
                    }

                    if (MessageBox.Show(iResource.GetString("Export_AskCheck"),
                        iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        // Process.Start on a file path opens it with the application associated
                        // with its extension.
                        Process.Start(dialog.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// 导出阀排气数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="listViewItem"></param>
        private void ExportPSVData(string fileName, ListViewItem listViewItem)
        {
            try
            {
                string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // The template comes from a per-culture folder under the startup path. Culture
                // "en-US", for example, gives StartupPath\en-US\Templates\iPGC2\PSVTest.xls.
                string modelPath = string.Format("{0}\\{1}\\Templates\\{2}\\PSVTest.xls", Application.StartupPath, culture, "iPGC2");
                // Header data comes from the detail list's Tag, while fileInfo comes from the
                // chosen list item. The detail list must therefore already hold the data for that
                // item.
                PSVTestStruct struData = (PSVTestStruct)lstPSVData.Tag;

                PSVTestFileInfo fileInfo = (PSVTestFileInfo)listViewItem.Tag;

                iNPOIExcelApplication excelApp = new iNPOIExcelApplication(modelPath);

                // The NPOIValue entries below address cells as rowIndex plus offset and colIndex
                // plus 0 or 2. Instrument fields fill one column of the BaseInfo sheet, and test
                // fields fill the column two to the right.
                int rowIndex = 1, colIndex = 1;
                List<NPOIValue> lstNPOIValue = new List<NPOIValue>(); ;
                //Gauge-Leak-Test
                lstNPOIValue.Add(new NPOIValue(rowIndex, colIndex, InstrumentInstance.Model));
                //Serial No.
                lstNPOIValue.Add(new NPOIValue(rowIndex + 1, colIndex, InstrumentInstance.SerialNumber));

                //Pressure Range
                lstNPOIValue.Add(new NPOIValue(rowIndex + 2, colIndex, struData.PSVTestHeader.PressureRange));

                //Firmware Version
                lstNPOIValue.Add(new NPOIValue(rowIndex + 3, colIndex, InstrumentInstance.Version.ToString()));
                // Gauge ID
                lstNPOIValue.Add(new NPOIValue(rowIndex + 4, colIndex, InstrumentInstance.CustomName));

                //压力单位符号
                Selbera.Domain.Unit unit = Selbera.Domain.Unit.Parse(fileInfo.UnitID);
                string unitSymbol = unit.Symbol;
                // A nonzero PType marks absolute pressure, so ".a" is appended. A symbol "bar"
                // with PType 1 becomes "bar.a".
                if (fileInfo.PType != 0) unitSymbol += ".a";

                //Test Guid            
                lstNPOIValue.Add(new NPOIValue(rowIndex, colIndex + 2, fileInfo.Guid));
                //Test Name/Serial No
                lstNPOIValue.Add(new NPOIValue(rowIndex + 1, colIndex + 2, fileInfo.Name));
                //Operator
                lstNPOIValue.Add(new NPOIValue(rowIndex + 2, colIndex + 2, fileInfo.Operator));
                //Test Duration Time
                lstNPOIValue.Add(new NPOIValue(rowIndex + 4, colIndex + 2, string.Format("{0}{1}", fileInfo.TestTimeSeconds, DateTimeFormat.S)));
                //Pressure Unit ID
                lstNPOIValue.Add(new NPOIValue(rowIndex + 5, colIndex + 2, fileInfo.UnitID));
                //Pressure Unit Type
                lstNPOIValue.Add(new NPOIValue(rowIndex + 6, colIndex + 2, fileInfo.PType == 0 ? iResource.GetString("PressureForm_G") : iResource.GetString("PressureForm_A")));
                //Pressure Decimal Places
                lstNPOIValue.Add(new NPOIValue(rowIndex + 7, colIndex + 2, fileInfo.Decimals));
                //Log Count
                lstNPOIValue.Add(new NPOIValue(rowIndex + 10, colIndex + 2, fileInfo.ActualCount));
                //Decimal Symbol
                lstNPOIValue.Add(new NPOIValue(rowIndex + 11, colIndex + 2, fileInfo.DecimalSymbolIndex));

                lstNPOIValue.Add(new NPOIValue(rowIndex + 14, colIndex + 2, fileInfo.StartPTime.ToString()));

                //Maximal Pressure
                lstNPOIValue.Add(new NPOIValue(rowIndex + 21, colIndex + 2, fileInfo.MaxP.ToString(string.Format("F{0}", fileInfo.Decimals)) + unitSymbol));
                //Time Stamp
                lstNPOIValue.Add(new NPOIValue(rowIndex + 23, colIndex + 2, fileInfo.MaxPTime.ToString()));
                lstNPOIValue.Add(new NPOIValue(rowIndex + 24, colIndex + 2, fileInfo.DateFormat));
                lstNPOIValue.Add(new NPOIValue(rowIndex + 25, colIndex + 2, fileInfo.TimeFormat));
                excelApp.SetDataByLocation(lstNPOIValue, "BaseInfo");

                //设置图片Tag值、
                Bitmap certImg = (Bitmap)picBoxPSV.Image;

                // The chart is inserted only when the picture box holds an image. Its Tag is set
                // to the same name passed to InsertCommentPicture.
                if (certImg != null)
                {
                    picBoxPSV.Image.Tag = "PressureChart";

                    excelApp.InsertCommentPicture("Certificate", "PressureChart", picBoxPSV.Image);
                }

                //插入数据
                int insertPosition = 29;
                List<NPOIValue> lstNPOIValue2 = new List<NPOIValue>();

                //**列表数据显示
                ListView.ListViewItemCollection items = lstPSVData.Items;
                ListView.ColumnHeaderCollection listViewColums = lstPSVData.Columns;

                //复制sheet
                double sheetCount = Math.Ceiling(items.Count * 1.0 / SHEETNUMBER);
                for (int i = 1; i < sheetCount; i++)
                {
                    // The copies are made before any table data is written, so they do not carry
                    // the first page's rows.
                    excelApp.CopySheet("Certificate", string.Format("Certificate{0}", i));
                }
                List<List<string>> strLists = new List<List<string>>();
                //将数据转化成list
                for (int i = 0; i < items.Count; i++)
                {
                    List<string> strRecord = new List<string>();
                    for (int j = 0; j < listViewColums.Count; j++)
                    {
                        // Each item must have at least as many subitems as the list has columns.
                        // Otherwise indexing throws, and the catch below logs and rethrows.
                        strRecord.Add(items[i].SubItems[j].Text);
                    }
                    strLists.Add(strRecord);
                }

                int cnt = SHEETNUMBER;
                List<List<List<string>>> strAllLists = new List<List<List<string>>>();
                //切割数据,每页存放SHEETNUMBER条数据
                for (int i = 0; i < strLists.Count; i = i + SHEETNUMBER)
                {
                    //数据切割
                    List<List<string>> list = strLists.Take(cnt).Skip(i).ToList();
                    cnt = cnt + SHEETNUMBER < strLists.Count ? cnt + SHEETNUMBER : strLists.Count;
                    strAllLists.Add(list);
                }

                for (int i = 0; i < strAllLists.Count; i++)
                {
                    List<NPOIValue> valueList = new List<NPOIValue>();

                    //根据下表拿数据
                    List<List<string>> sheetValues = strAllLists[i];

                    for (int j = 0; j < sheetValues.Count; j++)
                    {
                        List<string> lstOneLineValues = sheetValues[j];
                        //放入Excel数据
                        for (int k = 0; k < lstOneLineValues.Count; k++)
                        {
                            // j restarts at 0 for each chunk, so every sheet uses the same row
                            // layout beginning at row 30.
                            valueList.Add(new NPOIValue(insertPosition + 1 + j, k, lstOneLineValues[k]));
                        }
                    }
                    // Chunk 0 goes to the original "Certificate" sheet, and chunk i goes to
                    // "Certificate{i}", matching the names given to the copies.
                    if (i == 0)
                    {
                        excelApp.SetDataByLocation(valueList, "Certificate");
                    }
                    else
                    {
                        excelApp.SetDataByLocation(valueList, string.Format("Certificate{0}", i));
                    }
                }

                // For PDF output, an .xls with the same base name is written next to the target,
                // converted, and then deleted after a 100 ms pause. An existing file with that
                // .xls name is overwritten and removed.
                if (Path.GetExtension(fileName).Equals(".pdf"))
                {
                    //处理PDF
                    string xlsName = Path.ChangeExtension(fileName, "xls");
                    excelApp.WriteToFile(xlsName);
                    ExportHelper.XLSConvertToPDF(xlsName, fileName);
                    System.Threading.Thread.Sleep(100);
                    File.Delete(xlsName);
                }
                else
                {
                    excelApp.WriteToFile(fileName);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                // The rethrow sends the exception to ExportCommon, which logs it again and skips
                // the open prompt.
                throw;
            }
        }

        #region 数据记录

        /// <summary>
        /// 数据记录执行方法，失败时重试
        /// </summary>
        /// <param name="param"></param>
        private void DoWorkLogger(object param)
        {
            // The loop stops at the first successful call. Because WorkLoggerExport is evaluated
            // before the counter test, it runs at most four times (i = 0, 1, 2, 3).
            int i = 0;
            while (!WorkLoggerExport() && i < 3)
                i++;
        }

        /// <summary>
        /// 数据记录执行方法
        /// </summary>
        /// <returns></returns>
        private bool WorkLoggerExport()
        {
            // ok turns false only when an exception reaches the outer catch, and that is what
            // triggers a retry in DoWorkLogger.
            bool ok = true;
            try
            {
                //设置等待界面
                this.Invoke((MethodInvoker)(() =>
                {
                    this.Cursor = Cursors.WaitCursor;
                    tabLogging.Enabled = false;
                    picBoxLogging.Image = null;
                    lstLoggerInfo.Items.Clear();
                    lstLoggerData.Items.Clear();
                    lstLoggerInfo.Visible = false;
                    loadLoggerInfo.Visible = true;
                    loadLoggerInfo.Active = true;
                }));
                InstrumentInstance.DeviceInstance.Close();

                //文件列表
                int total = InstrumentInstance.GetFileCount(DataManagerType.DataLogger);
                List<ListViewItem> lstFiles = new List<ListViewItem>();
                for (int i = 0; i < total; i++)
                {
                    DataLoggerFileInfo fileInfo = InstrumentInstance.GetDataLoggerInfos(i, 1).FirstOrDefault();
                    string time = "----";
                    try
                    {
                        // The log span is ActualCount times the interval in seconds. An interval
                        // of 500 ms with ActualCount 120 gives 0.5 × 120 = 60. Any parse failure
                        // leaves "----".
                        string timeParse = (DataConverter.ICStringToDecimal(fileInfo.IntervalMilliSeconds) / 1000).ToString();
                        double result = double.Parse(fileInfo.ActualCount) * double.Parse(timeParse);
                        time = result.ToString();
                    }
                    catch { }
                    // The row's columns are index (1-based), name, operator, start time with 'T'
                    // replaced by a space, interval in seconds, log span, and actual count.
                    ListViewItem fileItemTemp = new ListViewItem(new string[] {
                        string.Format("{0}", i + 1),
                        fileInfo.Name,
                        fileInfo.Operator,
                        fileInfo.StartTime.Replace("T", " "),
                        string.Format("{0} s", (DataConverter.ICStringToDecimal(fileInfo.IntervalMilliSeconds) / 1000)),
                        time + " s",
                        fileInfo.ActualCount?.ToString()
                    });

                    // The file info is kept in Tag so the export and delete handlers can read it
                    // from the selected item.
                    fileItemTemp.Tag = fileInfo;
                    lstFiles.Add(fileItemTemp);
                }

                // The rows are built on the worker thread, but they are added to the ListView only
                // inside this second Invoke.
                this.Invoke((MethodInvoker)(() =>
                {
                    // Clear() removes the columns as well as the items, so the columns are rebuilt
                    // with localized headers on every load.
                    lstLoggerInfo.Clear();
                    lstLoggerInfo.Columns.Add(iResource.GetString("No."), 50, HorizontalAlignment.Center);
                    lstLoggerInfo.Columns.Add(iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    lstLoggerInfo.Columns.Add(iResource.GetString("Operator"), 150, HorizontalAlignment.Center);
                    lstLoggerInfo.Columns.Add(iResource.GetString("StartTime"), 150, HorizontalAlignment.Center);
                    lstLoggerInfo.Columns.Add(iResource.GetString("Interval"), 150, HorizontalAlignment.Center);
                    lstLoggerInfo.Columns.Add(iResource.GetString("LogSpan"), 150, HorizontalAlignment.Center);
                    lstLoggerInfo.Columns.Add(iResource.GetString("ActualCount"), 150, HorizontalAlignment.Center);

                    foreach (ListViewItem lvi in lstFiles)
                    {
                        lstLoggerInfo.Items.Add(lvi);
                    }

                    // All four logger buttons follow whether any file was found, regardless of
                    // selection.
                    if (lstLoggerInfo.Items.Count > 0)
                    {
                        btnDelete.Enabled = btnDeleteAll.Enabled = btnExport.Enabled = btnExportAll.Enabled = true;
                    }
                    else
                    {
                        btnDelete.Enabled = btnDeleteAll.Enabled = btnExport.Enabled = btnExportAll.Enabled = false;
                    }
                }));
            }
            catch (Exception ex)
            {
                ok = false;
                LogWrapper.Exception(ex);
            }
            finally
            {
                // The finally block hides the loading indicator, shows the list and restores the
                // cursor whether the load succeeded or failed.
                this.InvokeIfOpen((MethodInvoker)(() =>
                {
                    tabLogging.Enabled = true;
                    lstLoggerInfo.Visible = true;
                    loadLoggerInfo.Visible = false;
                    loadLoggerInfo.Active = false;
                    tabLogging.Enabled = true;
                    this.Cursor = Cursors.Arrow;
                }));
            }

            return ok;
        }
        #endregion
    }
}
