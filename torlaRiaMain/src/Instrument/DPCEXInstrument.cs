/*
 * Lists, shows, deletes and exports the data logger files and tasks stored on a DPCEX instrument
 * in a Windows Forms window. Every device call goes through InstrumentInstance, which is taken
 * from the constructor argument and disposed when the form closes. Slow device reads run on worker
 * threads: RefreshLogger hands off to DoWorkLogger, and task and detail loads go to DoWorkTask,
 * RefreshTaskData and RefreshLoggerData. Results return to the UI thread through Invoke. While an
 * operation runs, tabLogging and the affected list are disabled and a spinner is shown; finally
 * blocks or the Invoke callbacks turn them back on. GaugeName is stored per serial number in the
 * profile file and supplies the window title and the default export file names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using torlaRia.Main.Base;
using torlaRia.Main.Instrument.iCalibrator;
using System.Collections.Concurrent;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.InstrumentDrivers;
using Selbera.Comm.Devices.ATCU;
using TabStripControlLibrary.Interfaces;
using Selbera.Comm.Devices.DPCEX;
using Selbera.Comm.Devices.LANTAFEN;
using Selbera.Domain.DataModel;
using Selbera.Domain.Config;
using System.Threading.Tasks;
using Selbera.Domain.DataServices;
using Newtonsoft.Json;
using Aspose.Cells;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// 手持设备（DPCEX）
    /// </summary>
    public partial class DPCEXInstrument : Form
    {
        #region ********************** Propertys **********************

        /// <summary>
        /// <see cref="iInstrument"/> instance
        /// </summary>
        private iDPCEX InstrumentInstance
        {
            get;
            set;
        }

        /// <summary>
        /// Task设置
        /// </summary>
        public TaskQueryCommon TaskQueryCommon { get; set; }

        #endregion

        #region 附加于ListView控件上的数据结构

        /// <summary>
        /// DataLogger项
        /// </summary>
        private Selbera.Comm.Devices.DPCEX.DataLoggerStruct FileData = default(Selbera.Comm.Devices.DPCEX.DataLoggerStruct);

        #endregion

        //死亡开锁闭锁锁对象
        private object locker = new object();

        /// <summary>
        /// 包大小
        /// </summary>
        int PackageCount = 10240;

        /// <summary>
        /// 任务结构体初始化
        /// </summary>
        Selbera.Comm.Devices.DPCEX.TaskStruct taskStruct = new Selbera.Comm.Devices.DPCEX.TaskStruct
        {
            InstrumentCategory = Selbera.Comm.Devices.DPCEX.InstrumentCategory.DPCEX,
            ReadTaskStart = 0,
            RealTaskCount = 0,
            ReadTaskCount = 1
        };

        /// <summary>
        /// 标记是否继续读取
        /// </summary>
        private bool IsContinueReading = false;

        /// <summary>
        /// 标记是否正在全部导出
        /// </summary>
        private bool IsExportingAll = false;

        #region ********************** Events **********************

        /// <summary>
        /// Display name of the gauge, used in the title as "Model (GaugeName)". It comes from the
        /// profile entry keyed by serial number, or from the serial number itself when no entry
        /// exists.
        /// </summary>
        private string GaugeName;

        /// <summary>
        /// 显示示例下拉框转换成颜色列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Applies the "Azure" style no matter which entry is selected; the selected index is
            // never read.
            string styleName = "Azure";
            SetStyle(styleName);

        }

        private void rbtnCustomName_Click(object sender, EventArgs e)
        {
            // The rename dialog opens pre-filled with the current name, and nothing changes unless
            // it returns OK.
            Rename newName = new Rename(GaugeName);
            if (newName.ShowDialog() == DialogResult.OK)
            {
                GaugeName = newName.name;
                // The title keeps the same "Model (name)" format the constructor builds, so a
                // rename looks the same as a fresh start.
                this.Text = string.Format("{0} ({1})", InstrumentInstance.Model, GaugeName);
                // Stores the name in the profile file under section "GaugeName", keyed by serial
                // number. The constructor and btnExportTask_Click read it from there, so the new
                // name survives restarts and appears in export file names.
                iProfile.SetValue("GaugeName", InstrumentInstance.SerialNumber, GaugeName, GlobalParameters.ProfileFilePath);
            }
        }
        /// <summary>
        /// 禁止表格拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstList_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Setting Cancel and putting the column's current width back into NewWidth keeps every
            // column of the sending ListView fixed. Because sender is cast, the same handler can
            // serve any ListView it is attached to.
            if (e.ColumnIndex >= 0)
            {
                e.Cancel = true;
                e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
            }
        }

        private void DPCEXInstrument_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (null != InstrumentInstance)
            {
                // Releases the device connection after the window closes. Any worker thread still
                // running must not use InstrumentInstance after this point.
                InstrumentInstance.Dispose();
            }
        }

        #endregion
        const int SHEETNUMBER = 1000000;
        #region ********************** Construct **********************

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="inst">Instrument指示(DPCEX为必选项)</param>
        public DPCEXInstrument(iInstrument inst)
        {
            // InitializeComponent must come first, so the controls exist before styling, the title
            // and Initialize touch them.
            InitializeComponent();
            SetStyle("Azure");
            // The as-cast yields null for any instrument that is not an iDPCEX, and the next line
            // dereferences it at once. Callers must therefore pass a DPCEX instrument.
            InstrumentInstance = inst as iDPCEX;
            string customName = iProfile.GetValue("GaugeName", InstrumentInstance.SerialNumber, GlobalParameters.ProfileFilePath);
            // Falls back to the serial number when the profile holds no custom name. For example,
            // serial "A1" with no entry gives the title "<Model> (A1)".
            GaugeName = string.IsNullOrEmpty(customName) ? InstrumentInstance.SerialNumber : customName;
            this.Text = string.Format("{0} ({1})", InstrumentInstance.Model, GaugeName);
            // Initialize runs last, once InstrumentInstance, GaugeName and the title are all set.
            Initialize();
        }



        /// <summary>
        ///  隐藏数字型任务btn、listview之类按钮
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Back (8), MButton (4) and LButton (1) OR together to 13, which is the value of
            // Keys.Enter, so this matches Ctrl+Enter and toggles the hidden controls. The key
            // still goes on to the base class, so normal dialog-key handling continues.
            if (keyData == (Keys.Control | Keys.Back | Keys.MButton | Keys.LButton))
            {
                HideOrDisplay();
            }
            return base.ProcessDialogKey(keyData);
        }
        #endregion
        #region task
        /// <summary>
        /// 显示任务设置信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefreshTask_Click(object sender, EventArgs e)
        {
            // The logger list reloads on every click, before the task dialog opens and even when
            // that dialog is later cancelled.
            RefreshLogger();
            try
            {
                if (null == this.TaskQueryCommon)
                {
                    // Created on first use and then reused, so later clicks reopen the same dialog
                    // object with its state from the previous time.
                    this.TaskQueryCommon = new TaskQueryCommon(InstrumentCategorys.dicDPCExInstruments);
                }
                if (this.TaskQueryCommon.ShowDialog() == DialogResult.OK)
                {
                    //刷新list 任务表
                    Thread thd = new Thread(DoWorkTask);
                    // A background thread does not keep the process alive after the last
                    // foreground thread ends.
                    thd.IsBackground = true;
                    thd.Name = "RefreshTask";
                    // The UI culture is copied so that resource strings looked up on the worker
                    // thread use the same language as the form.
                    thd.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    thd.Start();
                }
            }

            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
        /// <summary>
        /// 删除task
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteTask_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(Resource.iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Confirmation is asked before the selection is checked. Answering Yes with no row
            // selected does nothing and also skips the reload in finally.
            if (result == System.Windows.Forms.DialogResult.Yes && lstTaskList.SelectedIndices.Count > 0)
            {
                //禁用控件
                try
                {
                    lstTaskList.Enabled = false;
                    // The list and the task buttons stay disabled while the device deletes. This
                    // method does not turn them back on itself; the reload in finally always
                    // follows.
                    SetControlState(LandDataType.Task, false);
                    // Only the first selected row is deleted. Its Tag holds the TTask object that
                    // was placed there when the list was filled.
                    TTask task = lstTaskList.SelectedItems[0].Tag as TTask;
                    if (InstrumentInstance.DeleteTaskByGuid(1, task))
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Succeed"), Resource.iResource.GetString("Message_Info"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Failed"),
                                                Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);

                }
                finally
                {
                    //刷新界面 加载task
                    DoWorkTask(null);
                }

            }




        }
        /// <summary>
        /// 一次性清除task
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteAllTask_Click(object sender, EventArgs e)
        {
            // Unlike the single-task delete, the finally block here reloads the task list even
            // when the user answers No.
            try
            {
                DialogResult result = MessageBox.Show(Resource.iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    lstTaskList.Enabled = false;
                    SetControlState(LandDataType.Task, false);
                    // Deletes by instrument category DPCEX, the same category taskStruct is
                    // initialised with, without looking at the list selection.
                    if (InstrumentInstance.DeleteTaskByCategory(Selbera.Comm.Devices.DPCEX.InstrumentCategory.DPCEX))
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Succeed"), Resource.iResource.GetString("Message_Info"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Failed"),
                                                Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                //刷新界面 加载task
                DoWorkTask(null);
            }
        }

        /// <summary>
        /// 导出tasklist
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportTask_Click(object sender, EventArgs e)
        {
            try
            {
                // The tab and list are disabled before the selection check. The early return still
                // passes through finally, so they are re-enabled in every case.
                tabLogging.Enabled = false;
                lstTaskList.Enabled = false;
                if (null == lstTaskList.SelectedItems || lstTaskList.SelectedItems.Count < 1)
                    return;

                // The selected task supplies only the Name used in the default file name. The data
                // that is written comes from lstTaskFoundData.Tag.
                TTask task = lstTaskList.SelectedItems[0].Tag as TTask;
                SaveFileDialog dlgSave = new SaveFileDialog();
                string dir = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (System.IO.Directory.Exists(dir))
                {
                    dlgSave.InitialDirectory = dir;
                }
                // Offers two filter entries, .xls and .pdf. Only the .pdf choice triggers the
                // Office component check below.
                dlgSave.Filter = "*.xls|*.xls|*.pdf|*.pdf";
                // Same lookup as the constructor: the custom gauge name if stored, otherwise the
                // serial number.
                string customName = iProfile.GetValue("GaugeName", InstrumentInstance.SerialNumber, GlobalParameters.ProfileFilePath);
                if (string.IsNullOrEmpty(customName))
                {
                    customName = InstrumentInstance.SerialNumber;
                }
                // Builds the default name from gauge name, task name and a 14-digit yyyyMMddHHmmss
                // timestamp. For example, gauge G1 and task T1 give "G1_T1_" followed by the
                // timestamp.
                dlgSave.FileName = customName + "_" + task.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");


                if (dlgSave.ShowDialog() == DialogResult.OK)
                {
                    if (System.IO.Path.GetExtension(dlgSave.FileName).Equals(".pdf"))
                    {
                        // For PDF output the Office components must pass the check. If they fail,
                        // the method returns without exporting, and finally still restores the
                        // controls.
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                        {
                            return;
                        }
                    }

                    // lstTaskFoundData.Tag must hold a TaskInstrument at this point. The direct
                    // cast throws otherwise, and the catch only logs the exception.
                    ExportTaskData(dlgSave.FileName, (TaskInstrument)lstTaskFoundData.Tag);

                    if (MessageBox.Show(Resource.iResource.GetString("Export_AskCheck"), Resource.iResource.GetString("ExportData"),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        // Opens the exported file with the program registered for its extension,
                        // but only if the user answers OK.
                        System.Diagnostics.Process.Start(dlgSave.FileName);
                    }
                }

            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {

                tabLogging.Enabled = true;
                lstTaskList.Enabled = true;
            }
        }



        /// <summary>
        /// 导出全部task
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTaskExportAll_Click(object sender, EventArgs e)
        {
            try
            {

                tabLogging.Enabled = false;
                lstTaskList.Enabled = false;
                // Export-all asks for a target folder rather than a file name. The profile's
                // default directory is preselected only if it exists on disk.
                FolderBrowserDialog dlgSave = new FolderBrowserDialog();
                string dir = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (System.IO.Directory.Exists(dir))
                {
                    dlgSave.SelectedPath = dir;
                }
                if (dlgSave.ShowDialog() == DialogResult.OK)
                {

                    // The status label shows a start message and an end message around the export.
                    // The export runs synchronously on the UI thread, so the window does not
                    // respond until it finishes.
                    tssLab.Text = Resource.iResource.GetString("ExportAll_Start");

                    var selectdDir = dlgSave.SelectedPath;
                    ExportAllTask(false, dlgSave.SelectedPath);

                    MessageBox.Show(Resource.iResource.GetString("ExportAll_Successfully"), Resource.iResource.GetString("ExportAll_Information"), MessageBoxButtons.OK);
                    tssLab.Text = Resource.iResource.GetString("ExportAll_End");

                    // Explorer is opened on the chosen folder only if explorer.exe exists at the
                    // path built from the system directory; otherwise the folder is simply not
                    // shown.
                    if (System.IO.File.Exists(System.Environment.SystemDirectory + @".\..\explorer.exe"))
                    {
                        System.Diagnostics.Process.Start(System.Environment.SystemDirectory + @".\..\explorer.exe", selectdDir);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                tabLogging.Enabled = true;
                lstTaskList.Enabled = true;
            }
        }

        /// <summary>
        /// Page与heand切换，关闭线程的继续读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabChange(object sender, EventArgs e)
        {
            // Only the flag is cleared. No running thread is waited for or stopped here.
            IsContinueReading = false;
        }

        /// <summary>
        /// 显示task"as found"和"as left"数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstTaskList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Both detail lists lose their items and columns before the worker starts, so
                // nothing from the previously selected task stays visible while the new one loads.
                lstTaskFoundData.Items.Clear();
                lstTaskLeftData.Items.Clear();
                lstTaskFoundData.Columns.Clear();
                lstTaskLeftData.Columns.Clear();
                if (lstTaskList.SelectedItems.Count > 0)
                {
                    // The thread receives the selected item's Tag, the TTask, as its argument.
                    // IsBackground is left at false, unlike most worker threads in this form, so
                    // this thread can keep the process running until it ends.
                    Thread thd = new Thread(RefreshTaskData);
                    thd.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    thd.Name = "RefreshTaskData";
                    thd.Start((lstTaskList.SelectedItems[0]).Tag);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void lstTaskList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Passes whether a row was just selected or deselected, so the task buttons follow the
            // selection state.
            SetControlState(LandDataType.Task, e.IsSelected);
        }
        #endregion
        /// <summary>
        /// logger刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshLogger();
        }


        #region DataLogger
        /// <summary>
        /// Resets the logger view and shows the loadLoggerInfo spinner, then leaves the device read
        /// to DoWorkLogger on a new thread. Every exit path of DoWorkLogger (no files, success,
        /// exception) hides the spinner and re-enables tabLogging and the list.
        /// </summary>
        public void RefreshLogger()
        {
            try
            {
                tabLogging.Enabled = false;
                lstLoggingList.Items.Clear();
                lstLoggingData.Items.Clear();
                lstLoggingList.Visible = false;
                loadLoggerInfo.Visible = true;
                loadLoggerInfo.Active = true;
                // Logger buttons are turned off here and stay off until a row is selected again,
                // because lstLoggingList_SelectedIndexChanged is what turns them back on.
                SetControlState(LandDataType.DataLogger, false);
                // The data list's columns are cleared too, so headers from the previously viewed
                // file do not remain.
                lstLoggingData.Columns.Clear();
                // This thread is not marked as background, unlike the task refresh and logger-data
                // threads.
                new Thread(() =>
                {
                    DoWorkLogger();
                }).Start();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
        /// <summary>
        /// Runs on a worker thread. It reads the file count and file infos from the device and
        /// routes every control change through Invoke, because WinForms controls may only be
        /// touched on the UI thread that created them. Invoke blocks until the UI thread has run
        /// the delegate.
        /// </summary>
        private void DoWorkLogger()
        {
            try
            {

                var loggerCount = InstrumentInstance.GetFileCount(DataManagerType.DataLogger);
                // When there are no files (count 0 or less), the spinner is hidden and an empty
                // list is shown, with no message.
                if (loggerCount < 1)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        loadLoggerInfo.Visible = false;
                        loadLoggerInfo.Active = false;
                        tabLogging.Enabled = true;
                        lstLoggingList.Enabled = true;
                        lstLoggingList.Visible = true;
                    }));
                    return;
                }
                // Reads the infos for all loggerCount files in a single device call, before any UI
                // work starts.
                var arrDataLoggerCount = InstrumentInstance.GetDataLoggerFileInfos(loggerCount, 0);

                this.Invoke(new MethodInvoker(() =>
                {
                    // Rows are built first and added after the headers, because
                    // lstLoggingList.Clear below removes items as well as columns.
                    List<ListViewItem> lstView = new List<ListViewItem>();
                    // Counter for the 1-based index column; the third file enumerated shows 3.
                    int indexIndex = 0;
                    foreach (var item in arrDataLoggerCount)
                    {
                        DataLoggerFileInfo dataLoggerFileInfo = item;
                        // Cell order must match the eight headers added below. The interval is
                        // rounded to 1 decimal and the total time to 2 decimals, each followed by
                        // the DateTimeFormat.S unit text.
                        ListViewItem current = new ListViewItem(new string[] {
                String.Format("{0}",indexIndex+1),
                 dataLoggerFileInfo.UserConfig.RecordFileName, 
                 dataLoggerFileInfo.UserConfig.OperatorName, 
                 dataLoggerFileInfo.UserConfig.Date+" "+dataLoggerFileInfo.UserConfig.Time,
                String.Format("{0} {1}",Selbera.Domain.DataProcessing.DataConverter.RoundDouble(Selbera.Domain.DataProcessing.DataConverter.ICStringToDouble(dataLoggerFileInfo.RecordConfig.DataRecordInterval),1),DateTimeFormat.S),
                 String.Format("{0} {1}",Selbera.Domain.DataProcessing.DataConverter.RoundDouble(Selbera.Domain.DataProcessing.DataConverter.ICStringToDouble(dataLoggerFileInfo.RecordConfig.TotalTime),2),DateTimeFormat.S),
                 dataLoggerFileInfo.RecordConfig.TotalRecordNum, 
                 dataLoggerFileInfo.UserConfig.Remarks });
                        // Tag keeps the whole DataLoggerFileInfo. btnDelete_Click reads
                        // RecordFileName back from it, so the tag's type must stay the same.
                        current.Tag = dataLoggerFileInfo;
                        lstView.Add(current);
                        indexIndex++;
                    }

                    #region
                    // ListView.Clear removes both columns and items, so the eight headers are
                    // added again on every refresh.
                    lstLoggingList.Clear();
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("Operator"), 150, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("StartTime"), 150, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("Interval"), 150, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("TestTimeSeconds"), 150, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("ActualCount"), 150, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("Note"), 150, HorizontalAlignment.Center);

                    foreach (var item in lstView)
                    {
                        lstLoggingList.Items.Add(item);
                    }
                    #endregion
                    // The spinner is hidden and the list shown only after all rows are in place.
                    loadLoggerInfo.Visible = false;
                    loadLoggerInfo.Active = false;
                    tabLogging.Enabled = true;
                    lstLoggingList.Enabled = true;
                    lstLoggingList.Visible = true;
                }));

            }
            catch (Exception ex)
            {
                // When reading fails the loading state is undone and the user sees a warning.
                this.Invoke(new MethodInvoker(() =>
                {
                    loadLoggerInfo.Visible = false;
                    loadLoggerInfo.Active = false;
                    tabLogging.Enabled = true;
                    lstLoggingList.Enabled = true;
                    lstLoggingList.Visible = true;
                    MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGObtaingCalibratorFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }));
                LogWrapper.Exception(ex);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show(Resource.iResource.GetString("MSGDeleteLogger"), Resource.iResource.GetString("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Confirmation comes first. Yes with no selection does nothing and skips the
                // reload.
                if (result == System.Windows.Forms.DialogResult.Yes && lstLoggingList.SelectedIndices.Count > 0)
                {
                    lstLoggingList.Enabled = false;
                    SetControlState(LandDataType.DataLogger, false);
                    // The direct cast relies on DoWorkLogger having stored a DataLoggerFileInfo in
                    // every row's Tag.
                    Selbera.Comm.Devices.DPCEX.DataLoggerFileInfo item = (Selbera.Comm.Devices.DPCEX.DataLoggerFileInfo)lstLoggingList.SelectedItems[0].Tag;

                    // Files are addressed on the device by their record file name from the row's
                    // Tag, not by list position.
                    if (InstrumentInstance.DeleteFileByName(DataManagerType.DataLogger, item.UserConfig.RecordFileName))
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Succeed"), Resource.iResource.GetString("Message_Info"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Failed"),
                                                Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // The reload re-enables lstLoggingList through DoWorkLogger, whether the
                    // delete succeeded or failed.
                    RefreshLogger();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void btnDeleteALL_Click(object sender, EventArgs e)
        {
            try
            {

                DialogResult result = MessageBox.Show(Resource.iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    lstLoggingList.Enabled = false;
                    SetControlState(LandDataType.DataLogger, false);
                    // Deletes every file of the DataLogger type on the device in one call.
                    if (InstrumentInstance.DeleteAllFiles(DataManagerType.DataLogger))
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Succeed"), Resource.iResource.GetString("Message_Info"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Failed"),
                                                Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
                // This reload runs whether or not the user confirmed, so answering No still
                // refreshes the list.
                RefreshLogger();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                tabLogging.Enabled = false;
                lstLoggingList.Enabled = false;
                // Only the first selected row is exported. With nothing selected, SelectedItems[0]
                // throws; the catch logs the exception and finally still re-enables the controls.
                ExportCommon(DataManagerType.DataLogger, lstLoggingList.SelectedItems[0], true);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                tabLogging.Enabled = true;
                lstLoggingList.Enabled = true;
            }


        }

        private void btnLoggerExportAll_Click(object sender, EventArgs e)
        {
            try
            {
                // The logger tab and list stay disabled for the whole export, which runs on the UI
                // thread, and finally re-enables them.
                tabLogging.Enabled = false;
                lstLoggingList.Enabled = false;
                ExportAllCommon(DataManagerType.DataLogger, false);

            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                tabLogging.Enabled = true;
                lstLoggingList.Enabled = true;
            }
        }

        /// <summary>
        /// datalogger list选择触发事件，任务详细信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstLoggingList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes fired during an export-all are ignored, so no detail load competes
            // with the export.
            if (IsExportingAll) return;
            try
            {
                // The pager is hidden on every selection change, including when the selection
                // becomes empty.
                pagerControl1.Visible = false;
                if (lstLoggingList.SelectedItems.Count > 0)
                {
                    SetControlState(LandDataType.DataLogger, true);
                    tabLogging.Enabled = false;
                    // The data list is hidden and its spinner shown while the worker loads the
                    // selected file's records.
                    lstLoggingData.Visible = false;
                    loadLoggerData.Visible = true;
                    loadLoggerData.Active = true;
                    Thread thd = new Thread(RefreshLoggerData);
                    thd.IsBackground = true;
                    thd.Name = "RefreshLoggerData";
                    thd.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    // Passes the ListViewItem itself as the thread argument, not its Tag.
                    thd.Start(lstLoggingList.SelectedItems[0]);
                }

            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
        #endregion

        #region 控件

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabStripPage tabStripPageSnapShot;
        private RibbonStyle.TabStripPage tabStripPageDataLogger;
        private RibbonStyle.TabStripPage tabStripPageLeakTest;
        private RibbonStyle.TabStripPage tabStripPageTask;
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabPSVTest;
        private RibbonStyle.Tab tabLeakTest;
        private RibbonStyle.Tab tabSnapShot;
        private RibbonStyle.Tab tabTask;
        /// <summary>
        /// Disabled around logger and task operations; finally blocks and DoWorkLogger's UI
        /// callbacks enable it again.
        /// </summary>
        private RibbonStyle.TabPanel tabLogging;
        private RibbonStyle.TabPanel tabPanel3;
        private RibbonStyle.RibbonButton btnRefresh;
        private RibbonStyle.RibbonButton btnDelete;
        private RibbonStyle.RibbonButton btnDeleteAll;
        private RibbonStyle.RibbonButton btnExport;
        private RibbonStyle.RibbonButton btnRefreshLeak;
        private RibbonStyle.RibbonButton btnExportLeak;
        private RibbonStyle.RibbonButton btnDeleteLeak;
        private RibbonStyle.RibbonButton btnDeleteAllLeak;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Status text that export-all sets to its start message and then its end message.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel tssLab;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Rebuilt by DoWorkLogger on each refresh. Each row's Tag is the DataLoggerFileInfo that
        /// the delete and detail handlers read back.
        /// </summary>
        private System.Windows.Forms.ListView lstLoggingList;
        private System.Windows.Forms.Panel panel2;
        private RibbonStyle.RibbonButton rbtnCustomNameD;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.ListView lstLeakData;
        /// <summary>
        /// Spinner shown by RefreshLogger and hidden on every exit path of DoWorkLogger.
        /// </summary>
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadLoggerInfo;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ListView lstLeakList;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadLeakInfo;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadLeakData;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Emptied of items and columns by RefreshLogger; hidden while a selected file's records
        /// load.
        /// </summary>
        private System.Windows.Forms.ListView lstLoggingData;
        /// <summary>
        /// Spinner shown while the selected logger file's records load.
        /// </summary>
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadLoggerData;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Each row's Tag holds a TTask. The delete, export and detail handlers read only the first
        /// selected row.
        /// </summary>
        private System.Windows.Forms.ListView lstTaskList;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadTaskInfo;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// Its Tag must hold a TaskInstrument, which btnExportTask_Click casts and exports.
        /// </summary>
        private System.Windows.Forms.ListView lstTaskFoundData;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadTaskFoundData;
        private RibbonStyle.TabPanel tabPanel5;
        private RibbonStyle.RibbonButton btnRefreshTask;
        private RibbonStyle.RibbonButton btnExportTask;
        private RibbonStyle.RibbonButton btnDeleteTask;
        private RibbonStyle.RibbonButton btnDeleteAllTask;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabAsFound;
        private System.Windows.Forms.TabPage tabAsLeft;
        /// <summary>
        /// Cleared together with lstTaskFoundData whenever the task selection changes.
        /// </summary>
        private System.Windows.Forms.ListView lstTaskLeftData;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadTaskLeftData;
        private RibbonStyle.RibbonButton btnTaskExportAll;
        private RibbonStyle.RibbonButton btnLoggerExportAll;
        private RibbonStyle.RibbonButton btnLeakExportAll;
        private System.Windows.Forms.TabControl tabLeakData;
        private System.Windows.Forms.TabPage tpLeakData;
        private System.Windows.Forms.TabPage tpLeakImage;
        private System.Windows.Forms.PictureBox picLeakImage;
        private System.Windows.Forms.TabControl tabLoggerData;
        private System.Windows.Forms.TabPage tpLoggerData;
        private System.Windows.Forms.TabPage tpLoggerImage;
        private System.Windows.Forms.PictureBox picLoggerImage;
        private RibbonStyle.RibbonButton rbtnCustomNameT;
        private RibbonStyle.RibbonButton rbtnCustomNameL;
        private RibbonStyle.TabPanel tabPanel6;
        private RibbonStyle.RibbonButton ribbonButton1;
        private RibbonStyle.RibbonButton btnExportAllSnap;
        private RibbonStyle.RibbonButton btnRefreshSnap;
        private RibbonStyle.RibbonButton btnExportSnap;
        private RibbonStyle.RibbonButton btnDeleteSnap;
        private RibbonStyle.RibbonButton btnDeleteAllSnap;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.ListView lstSnapList;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadSnapInfo;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.TabControl tabControl4;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.PictureBox picBoxSnap;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadSnapImage;
        private RibbonStyle.Tab tabDataLogger;
        private RibbonStyle.TabStripPage tabStripPagePSVTest;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.GroupBox groupBoxPSVTest;
        private System.Windows.Forms.ListView lstPSVList;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadingCirclelstPSVList;
        private System.Windows.Forms.GroupBox groupPSVData;
        private RibbonStyle.TabPanel tabPanel1;
        private RibbonStyle.RibbonButton btnPSVTestExportAll;
        private RibbonStyle.RibbonButton rbtnCustomNameP;
        private RibbonStyle.RibbonButton btnPSVTestExport;
        private RibbonStyle.RibbonButton btnDeleteAllPSVTest;
        private RibbonStyle.RibbonButton btnDeletePSVTest;
        private RibbonStyle.RibbonButton btnRefreshPSVTest;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPagePSVTestData;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadingCircleDataPSV;
        private RibbonStyle.TabStripPage tabStripPageQuick;
        private RibbonStyle.TabPanel tabPanel2;
        private RibbonStyle.RibbonButton btnExportAllQTTest;
        private RibbonStyle.RibbonButton rbtnCustomNameQ;
        private RibbonStyle.RibbonButton btnExportQTTest;
        private RibbonStyle.RibbonButton btnDeleteAllQTTest;
        private RibbonStyle.RibbonButton btnDeleteQTTest;
        private RibbonStyle.RibbonButton btnRefreshQTTest;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.SplitContainer splitContainer5;
        private System.Windows.Forms.GroupBox groupBoxQTTest;
        private System.Windows.Forms.ListView lstQTTestList;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadingCircleQuickTestList;
        private System.Windows.Forms.GroupBox groupQTTestData;
        private System.Windows.Forms.TabControl tabControl3;
        private System.Windows.Forms.TabPage tabPageQTTestData;
        private System.Windows.Forms.ListView lstQTTestDataList;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadingCircleQuickTestData;
        private RibbonStyle.Tab tabAirTightness;
        private RibbonStyle.Tab tabQuick;
        private RibbonStyle.TabStripPage tabStripPageAirTightness;
        private RibbonStyle.TabPanel tabPanel4;
        private RibbonStyle.RibbonButton btnExportAllATTTest;
        private RibbonStyle.RibbonButton rbtnCustomNameA;
        private RibbonStyle.RibbonButton btnExportATTTest;
        private RibbonStyle.RibbonButton btnDeleteAllATTTest;
        private RibbonStyle.RibbonButton btnDeleteATTTest;
        private RibbonStyle.RibbonButton btnRefreshATTTest;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.SplitContainer splitContainer6;
        private System.Windows.Forms.GroupBox groupATTTestList;
        private System.Windows.Forms.ListView lstATTList;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadingCirclelstATTList;
        private System.Windows.Forms.GroupBox groupATTTestDataList;
        private System.Windows.Forms.TabControl tabControl5;
        private System.Windows.Forms.ListView lstPSVData;
        private System.Windows.Forms.TabPage tabATTTestData;
        private System.Windows.Forms.ListView lstATTData;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadingCircleDataATT;
        /// <summary>
        /// Hidden on every logger selection change.
        /// </summary>
        private PagerControl pagerControl1;
        private System.Windows.Forms.ToolStripProgressBar tspMsg;

        #endregion
    }
}
