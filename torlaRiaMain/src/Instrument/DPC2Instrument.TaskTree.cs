/*
 * Lets the user browse and export data stored on a connected instrument, with slow device calls
 * kept off the UI thread. Export walks the snapshot list and writes each snapshot to a PDF or XLS
 * file in one folder. The task side loads in three levels. The folder tree comes from the
 * instrument's folder list. Choosing a folder lists its tasks, choosing a task lists its result
 * headers, and a result's data is shown under columns chosen by instrument category. Each level
 * clears its lists and shows a loading indicator, starts a thread for the device queries, then
 * uses Invoke to fill the controls and re-enable them.
 */
using torlaRia.Main.Dialog;
using torlaRia.Main.Helper;
using torlaRia.Main.Instrument.iUSBDevice;
using torlaRia.Main.Instrument.Users;
using torlaRia.Main.LogicalAlgorithm;
using torlaRia.Main.LogicalAlgorithm.Common;
using torlaRia.Main.Resource;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using RibbonStyle;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.Common;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Types;
using InstrumentCategory = Selbera.Comm.Devices.DPC2.DPC2InstrumentCategory;
using Selbera.Comm.Devices.Exceptions;
using Xml.Schema.Linq;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;

namespace torlaRia.Main.Instrument
{
    public partial class DPC2Instrument : System.Windows.Forms.Form
    {
        /// <summary>
        /// 批量导出快照
        /// </summary>
        private void ExportAllSnap(bool IsExportAsPDF, string folderPath)
        {
            // The export runs on its own thread and talks to lstSnapList only through Invoke,
            // because WinForms controls may only be touched on the thread that created them.
            Thread thrCustomQuery = new Thread(
            new ThreadStart(() =>
            {
                try
                {
                    // The item count is read again through Invoke on each pass, so the bound is
                    // whatever the list holds at that moment.
                    for (int i = 0; i < (int)this.Invoke(new Func<int>(() => lstSnapList.Items.Count)); i++)
                    {
                        SnapShotFileInfo snapShotFileInfo = null;
                        // Selecting the item and reading its Tag happen in one UI-thread call, so
                        // the snapshot used for the export is the one that was just selected.
                        this.Invoke(new MethodInvoker(() =>
                        {
                            lstSnapList.Items[i].Selected = true;
                            snapShotFileInfo = (SnapShotFileInfo)lstSnapList.Items[i].Tag;
                        }));
                        // The export of this item waits until the list reports Enabled again,
                        // checking every 100 ms. No timeout is applied, so the wait lasts as long
                        // as the list stays disabled.
                        while (!(bool)this.Invoke(new Func<bool>(() => lstSnapList.Enabled)))
                        {
                            Thread.Sleep(100);
                        }
                        // The name is the instrument's custom name, the snapshot name and the
                        // current date-time, joined by underscores. Characters not allowed in file
                        // names are then replaced with "_".
                        string strExportFileDate = string.Format("{0}_{1}_{2}", InstrumentInstance.CustomName, snapShotFileInfo.Name, System.DateTime.Now);
                        string fileName = UtilitiesHelper.ReplaceInvalidFileChars(strExportFileDate, "_");
                        // The name is passed with the target folder so ChangeConflictFileName can
                        // adjust it against files already there. The extension is added only after
                        // this call.
                        fileName = UtilitiesHelper.ChangeConflictFileName(fileName, folderPath);
                        if (IsExportAsPDF)
                        {
                            strExportFileDate = folderPath + "\\" + fileName + ".pdf";
                        }
                        else
                        {
                            strExportFileDate = folderPath + "\\" + fileName + ".xls";
                        }
                        // The same full path is used for either format. The extension chosen above
                        // is the only difference passed to ExportSnapData.
                        ExportSnapData(strExportFileDate, snapShotFileInfo);
                    }
                    // Tips are exported only once the loop has finished without an exception.
                    ExportAllTips(folderPath);
                }
                catch (Exception ex)
                {
                    // An export that fails part way ends the loop, and the user is told that it
                    // failed (from this thread, as the tips are). The snapshots written before the
                    // failure remain in the folder.
                    MessageBox.Show(iResource.GetString("ExportAll_Failed"), iResource.GetString("ExportAll_Information"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    LogWrapper.Exception(ex);
                }
            }
            ));
            // As a background thread it does not keep the process alive if the form's application
            // exits mid-export.
            thrCustomQuery.IsBackground = true;
            thrCustomQuery.Name = "ExportAllSnap";
            // The new thread takes the caller's UI culture, so the resource strings it shows
            // appear in the same language as the form.
            thrCustomQuery.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
            thrCustomQuery.Start();
        }

        #region 任务

        /// <summary>
        /// 刷新任务文件夹目录
        /// </summary>
        private void RefreshTaskDirectory()
        {
            // Everything is reset on the UI thread before the worker starts. The task tab stays
            // disabled until the worker's finally block turns it back on.
            loadingCircleTaskFolder.Active = true;
            loadingCircleTaskFolder.Visible = true;
            tabTask.Enabled = false;
            tvTaskFolders.Visible = false;
            tvTaskFolders.Visible = false;
            tvTaskFolders.Nodes.Clear();
            lstTaskList.Items.Clear();
            lstTaskResultHeader.Clear();
            lstTaskResultHeader.Items.Clear();
            lstTaskDataResult.Clear();
            lstTaskDataResult.Items.Clear();
            // The device queries run on this thread. The tree itself is built later through
            // Invoke.
            Thread thrCustomQuery = new Thread(new ThreadStart(RefreshTaskDirectoryThread));
            thrCustomQuery.IsBackground = true;
            thrCustomQuery.Name = "RefreshTask";
            thrCustomQuery.Start();
        }

        /// <summary>
        /// 任务目录列表线程
        /// </summary>
        private void RefreshTaskDirectoryThread()
        {
            try
            {
                // FoldersCount is stored in a field shared with the rest of the form, not only
                // used as a local. When it is zero or less, only the root node is built.
                FoldersCount = InstrumentInstance.GetFoldersCount();
                if (FoldersCount > 0)
                {
                    // The whole folder set is fetched in one call, from index 0 for FoldersCount
                    // entries. The flat list is then turned into a tree.
                    List<DITGroup> folders = InstrumentInstance.GetFolderList(0, FoldersCount, string.Empty);
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // The root node stands for the instrument itself. Its Tag carries
                        // Guid.Empty as ID, so top-level folders are those whose ParentGroupID is
                        // Guid.Empty.
                        TreeNode rootNode = new TreeNode();
                        rootNode.Text = InstrumentInstance.Model;
                        rootNode.Tag = new DITGroup() { ID = Guid.Empty, Name = InstrumentInstance.Model };
                        tvTaskFolders.Nodes.Add(rootNode);
                        SpliceTree(folders, rootNode);
                        tvTaskFolders.Nodes[0].Expand();
                    }));
                }
                else
                {
                    // With no folders the tree still gets the same root node, so a first node
                    // always exists for Expand and for selection.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        TreeNode rootNode = new TreeNode();
                        rootNode.Text = InstrumentInstance.Model;
                        rootNode.Tag = new DITGroup() { ID = Guid.Empty, Name = InstrumentInstance.Model };
                        tvTaskFolders.Nodes.Add(rootNode);
                        tvTaskFolders.Nodes[0].Expand();
                    }));
                }
            }
            catch (Exception ex)
            {
                // The message box is raised through Invoke so it is owned by the UI thread. The
                // exception is then logged on the worker.
                this.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"),
                        string.Empty,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }));
                LogWrapper.Exception(ex);
            }
            finally
            {
                // Runs on success and on failure, so the task tab, the tree and the loading
                // indicator are always restored.
                this.Invoke(new MethodInvoker(() =>
                {
                    tabTask.Enabled = true;
                    tvTaskFolders.Visible = true;
                    tvTaskFolders.Enabled = true;
                    loadingCircleTaskFolder.Active = false;
                    loadingCircleTaskFolder.Visible = false;
                }));
            }
        }

        /// <summary>
        /// 创建树形目录
        /// </summary>
        /// <param name="group">目录集合</param>
        /// <param name="root">根节点</param>
        private void SpliceTree(List<DITGroup> group, TreeNode root)
        {
            // Picks the folders whose ParentGroupID equals the ID held in this node's Tag. ToList
            // takes a copy, so removing entries from group in the loop below does not disturb this
            // iteration.
            List<DITGroup> subGroups = group.Where(x => ((DITGroup)root.Tag).ID == x.ParentGroupID).ToList();
            foreach (DITGroup folder in subGroups)
            {
                // Each placed folder is removed from the shared list, so it can be attached to
                // only one node. Later searches also scan fewer entries.
                group.Remove(folder);
                TreeNode subNode = new TreeNode(folder.Name) { Tag = folder };
                subNode.ImageIndex = treeviewImageList.Images.IndexOfKey("folder.png"); ;
                // Node names are the folder ID as 32 upper-case hex digits with no hyphens, which
                // lets a node be located by its folder ID.
                subNode.Name = folder.ID.ToString("N").ToUpper();
                root.Nodes.Add(subNode);
                if (subGroups != null && subGroups.Count >= 0)
                {
                    // The child is searched once per sibling, but only the first call can find
                    // anything, since its matches are removed from group. For example, with A
                    // under the root and B under A, the root call places A and the call on A
                    // places B.
                    foreach (DITGroup item in subGroups)
                    {
                        SpliceTree(group, subNode);
                    }
                }
            }
        }

        private void tvTaskFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Each change of tree selection reloads the task list for the newly selected folder.
            RefreshTaskInfo();
        }

        #region 任务信息

        private void RefreshTaskInfo()
        {
            try
            {
                // Nothing is loaded while TaskQueryCommon is null, and the lists keep their
                // current contents.
                if (TaskQueryCommon != null)
                {
                    loadTaskInfo.Visible = true;
                    loadTaskInfo.Active = true;
                    tvTaskFolders.Enabled = false;
                    lstTaskList.Enabled = false;
                    lstTaskList.Visible = false;
                    lstTaskList.Items.Clear();
                    lstTaskResultHeader.Clear();
                    lstTaskResultHeader.Items.Clear();
                    lstTaskDataResult.Clear();
                    lstTaskDataResult.Items.Clear();
                    // ListView.Clear removes columns as well as items, so the nine columns are
                    // rebuilt below each time.
                    lstTaskList.Clear();
                    lstTaskList.Columns.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    lstTaskList.Columns.Add(iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    lstTaskList.Columns.Add(iResource.GetString("XLH"), 150, HorizontalAlignment.Center);
                    lstTaskList.Columns.Add(iResource.GetString("Model"), 150, HorizontalAlignment.Center);
                    lstTaskList.Columns.Add(iResource.GetString("CreateDate"), 150, HorizontalAlignment.Center);
                    lstTaskList.Columns.Add(iResource.GetString("UpdateDate"), 150, HorizontalAlignment.Center);
                    lstTaskList.Columns.Add(iResource.GetString("Owner"), 150, HorizontalAlignment.Center);
                    lstTaskList.Columns.Add(iResource.GetString("Location"), 150, HorizontalAlignment.Center);
                    lstTaskList.Columns.Add(iResource.GetString("Note"), 150, HorizontalAlignment.Center);
                    // The selected node's Tag is read here on the UI thread, before the new
                    // thread starts, so the folder that was clicked is the one loaded.
                    object selectedFolderTag = tvTaskFolders.SelectedNode.Tag;
                    new Thread(() => { RefreshTaskHeader(selectedFolderTag); }).Start();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <param name="param">选中目录节点信息DITGroup</param>
        private void RefreshTaskHeader(object param)
        {
            try
            {
                // A null or non-DITGroup argument gives a null here. Reading its ID then throws,
                // which is handled by the catch below.
                DITGroup CurrentDirectory = param as DITGroup;
                // The folder's task count sets how many headers are asked for, starting from index
                // 0.
                int taskCount = GetFolderDirectTaskCount(CurrentDirectory);
                List<DITTaskHeader> headers = InstrumentInstance.GetTaskHeaderOfFolder(CurrentDirectory.ID.ToString(), 0, taskCount);
                List<DITTaskHeader> queryTaskHeader = GetQueryTaskHeader(headers);
                this.Invoke(new MethodInvoker(() =>
                {
                    for (int i = 0; i < queryTaskHeader.Count; i++)
                    {
                        ListViewItem item = new ListViewItem(new string[] { (i + 1).ToString(), queryTaskHeader[i].Name, queryTaskHeader[i].SN, queryTaskHeader[i].Model, queryTaskHeader[i].CreateTime.ToString(), queryTaskHeader[i].UpdateTime.ToString(), queryTaskHeader[i].Owner, queryTaskHeader[i].Location, queryTaskHeader[i].Note });
                        item.Tag = queryTaskHeader[i];
                        // A row is added only while the list holds exactly i rows. Each row
                        // therefore lands at its own index, and the shown number i + 1 matches its
                        // position.
                        if (lstTaskList.Items.Count == i) lstTaskList.Items.Add(item);
                    }
                    // The full header list is kept in the ListView's Tag next to each row's own
                    // Tag.
                    lstTaskList.Tag = queryTaskHeader;
                    loadTaskInfo.Visible = false;
                    loadTaskInfo.Active = false;
                    lstTaskList.Enabled = true;
                    lstTaskList.Visible = true;
                    tvTaskFolders.Enabled = true;

                }));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                // The form may be closed by now, so a failed Invoke is ignored.
                try
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        loadTaskInfo.Visible = false;
                        loadTaskInfo.Active = false;
                        lstTaskList.Enabled = true;
                        lstTaskList.Visible = true;
                        tvTaskFolders.Enabled = true;
                    }));
                }
                catch { }
            }
        }

        /// <summary>
        /// 任务列表选项改变时刷新头结果
        /// </summary>
        private void lstTaskList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndexChanged also fires when a selection is removed. The count check
                // skips that case, so the result panes keep their contents.
                if (lstTaskList.SelectedIndices.Count > 0)
                {
                    lstTaskResultHeader.Enabled = false;
                    lstTaskResultHeader.Visible = false;
                    loadTaskResultHeader.Visible = true;
                    loadTaskResultHeader.Active = true;
                    lstTaskResultHeader.Clear();
                    lstTaskResultHeader.Items.Clear();
                    lstTaskDataResult.Clear();
                    lstTaskDataResult.Items.Clear();
                    cbSelectAll.CheckState = CheckState.Unchecked;
                    cbUnSelectAll.CheckState = CheckState.Unchecked;
                    // The first column has an empty caption and each row gives it empty text.
                    lstTaskResultHeader.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    lstTaskResultHeader.Columns.Add(iResource.GetString("Index"), 60, HorizontalAlignment.Center);
                    lstTaskResultHeader.Columns.Add(iResource.GetString("TaskCategory"), 100, HorizontalAlignment.Center);
                    lstTaskResultHeader.Columns.Add(iResource.GetString("Message_Successful"), 100, HorizontalAlignment.Center);
                    lstTaskResultHeader.Columns.Add(iResource.GetString("Operator"), 100, HorizontalAlignment.Center);
                    lstTaskResultHeader.Columns.Add(iResource.GetString("ExecuteTime"), 200, HorizontalAlignment.Center);
                    // SelectedItems[0] is read here on the UI thread, where the count check above makes it safe.
                    object selectedTaskTag = lstTaskList.SelectedItems[0].Tag;
                    new Thread(() => { RefreshTaskResultHeader(selectedTaskTag); }).Start();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// 刷新任务结果头
        /// </summary>
        /// <param name="param">DITTaskHeader 任务信息头</param>
        private void RefreshTaskResultHeader(object param)
        {
            try
            {
                DITTaskHeader taskHeader = param as DITTaskHeader;
                // Only the result count is fetched on the worker thread. The headers are then
                // requested from inside the Invoke below, so that device call runs on the UI
                // thread.
                int ResultCount = InstrumentInstance.GetTaskResultCount(taskHeader.ID.ToString());
                this.Invoke(new MethodInvoker(() =>
                {
                    //获取结果头
                    if (ResultCount > 0)
                    {
                        // Headers are requested from index 0 for ResultCount entries. With a count
                        // of zero, the list is left empty and none of the selection below applies.
                        List<DITRsultInfoHeader> resultInfoHeaders = InstrumentInstance.GetTaskResultHeader(taskHeader.ID.ToString(), 0, ResultCount);
                        for (int i = 0; i < resultInfoHeaders.Count; i++)
                        {
                            ListViewItem item = new ListViewItem(new string[] { string.Empty, (i + 1).ToString(), resultInfoHeaders[i].ResultType.ToString(), resultInfoHeaders[i].IsPassed.ToString(), resultInfoHeaders[i].Operator, resultInfoHeaders[i].ExecuteDateTime.ToString() });
                            item.Tag = resultInfoHeaders[i];
                            lstTaskResultHeader.Items.Add(item);
                        }
                        lstTaskResultHeader.Tag = resultInfoHeaders;
                        if (lstTaskResultHeader.Items.Count > 0)
                        {
                            // The first result is selected and checked by default.
                            lstTaskResultHeader.Items[0].Selected = true;
                            lstTaskResultHeader.Items[0].Checked = true;
                        }
                    }
                    //全选
                    if (cbSelectAll.Checked)
                    {
                        // Turning off the invert box first means the block below finds it
                        // unchecked and is skipped. When select-all is set, all rows therefore end
                        // up checked.
                        cbUnSelectAll.CheckState = CheckState.Unchecked;
                        for (int i = 0, ii = lstTaskResultHeader.Items.Count; i < ii; i++)
                        {
                            lstTaskResultHeader.Items[i].Checked = true;
                        }
                    }
                    //反选
                    if (cbUnSelectAll.Checked)
                    {
                        cbSelectAll.CheckState = CheckState.Unchecked;
                        for (int i = 0, ii = lstTaskResultHeader.Items.Count; i < ii; i++)
                        {
                            // Each check mark is flipped. For example, with only row 0 checked by
                            // default, row 0 becomes unchecked and every other row checked.
                            lstTaskResultHeader.Items[i].Checked = !lstTaskResultHeader.Items[i].Checked;
                        }
                    }
                    lstTaskResultHeader.Enabled = true;
                    lstTaskResultHeader.Visible = true;
                    loadTaskResultHeader.Visible = false;
                    loadTaskResultHeader.Active = false;

                }));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void RefreshTaskResultData(object param)
        {
            try
            {
                // Old columns and rows are cleared through Invoke before the device is queried.
                // Any failure after this leaves the data list empty.
                this.Invoke(new MethodInvoker(() =>
                {
                    lstTaskDataResult.Columns.Clear();
                    lstTaskDataResult.Items.Clear();

                }));
                DITRsultInfoHeader resultInfoHeader = param as DITRsultInfoHeader;
                // The instrument and the result are looked up by the IDs held in the result
                // header. Both calls run on this worker thread.
                DIInstrument resultInstrument = InstrumentInstance.GetTaskInstrument(resultInfoHeader.InstrumentID.ToString());
                DITResultInfo resultInfo = InstrumentInstance.GetTaskResult(resultInfoHeader.ID.ToString());
                // When no instrument is returned, no columns or data are added.
                if (resultInstrument != null)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // Headers are added before SetTypicalGeneralData is called, so the data is
                        // written into a list whose columns already exist. Each column is 120
                        // pixels wide.
                        List<string> headers = GetTypicalGeneralHeader(resultInstrument, resultInfo);
                        foreach (string heaher in headers)
                        {
                            lstTaskDataResult.Columns.Add(heaher, 120, HorizontalAlignment.Center);
                        }
                        SetTypicalGeneralData(resultInstrument, resultInfo);
                        lstTaskDataResult.Visible = true;
                        lstTaskDataResult.Enabled = true;
                        loadTaskData.Visible = false;
                        loadTaskData.Active = false;
                    }));
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private List<string> GetTypicalGeneralHeader(DIInstrument instrument, DITResultInfo resultInfo)
        {
            List<string> cols = new List<string>();
            // All three unit names are read before the category test, for every category. That
            // includes the tolerance unit of the first entry in TError.Errors, so this list must
            // have at least one entry.
            string outPutRangeUnit = instrument.OutputRange.Unit.Name;
            string unit = instrument.InputRange.Unit.Name;
            string errorOrAccUnit = instrument.TError.Errors[0].Tolerace.ToleranceUnit.Name;
            // The dial-gauge layout applies only when the settings are
            // DITDialGaugeProcessTestSettings with TapEnable on. A dial gauge without tapping
            // falls through to the last, general layout.
            if (instrument.Category == InstrumentCategory.DialGauges && resultInfo.TestInfo.ProcessSetting is DITDialGaugeProcessTestSettings && ((DITDialGaugeProcessTestSettings)resultInfo.TestInfo.ProcessSetting).TapEnable)
            {
                //表类
                cols.Add(iResource.GetString("SetPoint") + "(" + unit + ")");
                cols.Add(iResource.GetString("Input") + "(" + unit + ")");
                cols.Add(iResource.GetString("NotTappedValue") + "(" + unit + ")");
                cols.Add(iResource.GetString("TappedValue") + "(" + unit + ")");
                cols.Add(iResource.GetString("TappedChanges") + "(" + unit + ")");
                cols.Add(iResource.GetString("Error") + "(" + errorOrAccUnit + ")");
            }
            else if (instrument.Category == InstrumentCategory.FlowMeter || instrument.Category == InstrumentCategory.PressureSensor || instrument.Category == InstrumentCategory.ElectricMeter || instrument.Category == InstrumentCategory.TemperatureSensor)
            {
                //流量
                //压力
                //电测
                //温度
                cols.Add(iResource.GetString("Index") ?? "");
                // Point values in this branch use the input-range unit. For example, with an input
                // unit of kPa the captions read like "SetPoint(kPa)", "ActionPoint(kPa)" and
                // "ResetPoint(kPa)".
                cols.Add(iResource.GetString("SetPoint") + "(" + unit + ")");
                cols.Add(iResource.GetString("ActionPoint") + "(" + unit + ")");
                cols.Add(iResource.GetString("ResetPoint") + "(" + unit + ")");
            }
            else if (instrument.Category == InstrumentCategory.GI202)
            {
                // For GI202, Error uses the output-range unit rather than the tolerance unit,
                // matching the Output column.
                cols.Add(iResource.GetString("GICycle") ?? "");
                cols.Add(iResource.GetString("Input") + "(" + unit + ")");
                cols.Add(iResource.GetString("Output") + "(" + outPutRangeUnit + ")");
                cols.Add(iResource.GetString("Error") + "(" + outPutRangeUnit + ")");
            }
            else
            {
                //其他
                cols.Add(iResource.GetString("SetPoint") + "(" + unit + ")");
                // The general layout gives input and output in their own range units and the error
                // in the tolerance unit.
                cols.Add(iResource.GetString("Input") + "(" + unit + ")");
                cols.Add(iResource.GetString("Output") + "(" + outPutRangeUnit + ")");
                cols.Add(iResource.GetString("Error") + "(" + errorOrAccUnit + ")");
            }
            // The list holds six captions for the tapped dial-gauge case and four in every other
            // case, in display order.
            return cols;
        }
        #endregion
        #endregion
    }
}
