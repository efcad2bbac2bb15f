/*
 * Loads the task results stored on the APC device into a tree of folders and instruments, shows
 * the results of the selected instrument and deletes results on the device. RefreshMethod is built
 * to run off the UI thread. It reads result headers page by page, filters them by date range,
 * newest count and instrument category, and groups them per instrument into TaskInfoHeader
 * objects. BuidlTreeView then nests those headers under the device's folder list, and every tree
 * change goes through Invoke. RefreshEnd wires the AfterSelect handler and selects the first node,
 * which leads to the results list and to the header labels filled by LoadTaskResultBySelectedItem
 * and the per-category setters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Selbera.Comm.Devices;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using System.IO;
using System.Xml.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Results;
using torlaRia.Main.Instrument.iUSBDevice;
using torlaRia.Main.Resource;
using System.Drawing.Printing;
using Selbera.IO.USB;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    /// <summary>
    /// APCA数据显示界面
    /// </summary>
    public partial class apcaInstrument : Form
    {

        /// <summary>
        /// Rebuilds the task tree from the device in one pass, taking its filters from param, which
        /// is expected to be an APCATaskRefreshConfig. Device calls run on the calling thread while
        /// tree edits go through Invoke.
        /// </summary>
        private void RefreshMethod(object param)
        {
            try
            {
                
                this.InitializeForm();

                // refresh is kept in a field and supplies the date, count and category filters
                // applied below.
                refresh = param as APCATaskRefreshConfig;
                if (apc != null)
                {
                    List<DITRsultInfoHeader> spResults = new List<DITRsultInfoHeader>();

                    // A failed count call or a count of zero skips straight to closing the device
                    // and RefreshEnd, which leaves the tree empty.
                    iResponse<int> rsTotal = apc.DeviceInstance.GetAllTaskResultCount();
                    if (rsTotal.IsCorrect && rsTotal.Result > 0)
                    {
                        int count = rsTotal.Result;
                        Dictionary<int, string> querys = new Dictionary<int, string>();
                        // The same query dictionary, holding only the total count, is sent with
                        // every page request.
                        querys.Add((int)QueryType.TotalCount, count.ToString());

                        //一页一页读数据，
                        int page = 0;
                        int pageNO = 0;
                        //针对DAV2.6协议，最多10个记录
                        for (page = 0; page < count / 10 + 1; page++)
                        {
                            // The page size is 10 while at least ten records remain from this
                            // page's start, otherwise the remainder. Example with count 23: pages
                            // 0 and 1 get 10 and page 2 gets 3. With count 20, page 2 gets 0.
                            pageNO =( count - page * 10) / 10 > 0 ? 10 : (count - page * 10) % 10;
                            if (pageNO >= 1 && pageNO <= 10)
                            {
                                // Reads pageNO headers starting at record page * 10. A failed or
                                // empty page is dropped without notice, so spResults can end up
                                // shorter than count.
                                Selbera.Comm.Devices.iResponse<List<Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITRsultInfoHeader>> r = this.apc.DeviceInstance.GetQueryResultHeader(querys, page * 10, pageNO);
                                if (r.IsCorrect && !((r.Result == null) || (r.Result.Count < 1)))
                                {
                                    foreach (Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITRsultInfoHeader srh in r.Result)
                                    {
                                        spResults.Add(srh);
                                    }
                                }
                            }
                        }                       

                        if (refresh.ConditionList.ContainsKey(refresh.UpDateTime) &&
                            !string.IsNullOrEmpty(refresh.ConditionList[refresh.UpDateTime]))
                        {
                            // The date condition is a comma-separated string, and only its first
                            // and last entries are parsed as dates, so any middle entries are
                            // ignored.
                            List<string> dateList = refresh.ConditionList[refresh.UpDateTime].Split(',').ToList();
                            // Results are reordered newest first before filtering, and the
                            // filtered list keeps that order.
                            var results = spResults.OrderByDescending(t => t.ExecuteDateTime).ToList();
                            spResults.Clear();
                            foreach (var item in results)
                            {
                                int min = item.ExecuteDateTime.CompareTo(Convert.ToDateTime(dateList.FirstOrDefault()));
                                int max = item.ExecuteDateTime.CompareTo(Convert.ToDateTime(dateList.LastOrDefault()));
                                // min * max is positive only when the result lies strictly before
                                // both dates or strictly after both. Results between the bounds
                                // are kept, inclusive and in either order. Example with bounds 1
                                // March and 31 March: 15 March gives 1 and -1, product -1, so it
                                // is kept; 5 April gives 1 and 1, product 1, so it is skipped.
                                // With a single date, only results at exactly that time survive.
                                if (min * max > 0)
                                { continue; }
                                spResults.Add(item);
                            }
                        }

                        // Keeps only the newest lastCount results. Example: with 8 results and a
                        // value of 3, the list is sorted newest first and entries 3 to 7 are
                        // removed. Zero removes all results, while a negative value, a value not
                        // less than the count or unparsable text leaves the list unchanged.
                        if (refresh.ConditionList.ContainsKey(refresh.LastCount) &&
                            !string.IsNullOrEmpty(refresh.ConditionList[refresh.LastCount]))
                        {
                            int lastCount;
                            if (Int32.TryParse(refresh.ConditionList[refresh.LastCount], out lastCount))
                            {
                                spResults = spResults.OrderByDescending(t => t.ExecuteDateTime).ToList();
                                if (lastCount >= 0 && lastCount < spResults.Count)
                                {
                                    spResults.RemoveRange(lastCount, spResults.Count - lastCount);
                                }
                            }
                        }

                        // One TaskInfoHeader is built per instrument ID, and it collects every
                        // kept result of that instrument in the order of spResults.
                        List<_811A.TaskInfoHeader> tasks = new List<_811A.TaskInfoHeader>();
                        foreach (DITRsultInfoHeader header in spResults)
                        {
                            // The category is read from the instrument result here once the
                            // instrument request has succeeded.
                            iResponse<DIInstrument> instrumentRespond = this.apc.DeviceInstance.GetTaskInstrument(header.InstrumentID.ToString());
                            if (!instrumentRespond.IsCorrect || instrumentRespond.Result == null)
                                continue;

                            // A SearchTypes entry matches when it contains the category name as a
                            // substring, so one entry can name several categories. An instrument
                            // whose category appears in no entry is skipped before its result is
                            // fetched.
                            int nTypeCount =
                                refresh.SearchTypes.Where(t => t.Contains(instrumentRespond.Result.Category.ToString()))
                                    .Count();

                            if (nTypeCount <= 0)//被刷新url里带参数没有此类精度类型，过滤筛选
                                continue;

                            // If this result request fails, only this header is dropped, and the
                            // instrument's other results are still grouped.
                            iResponse<DITResultInfo > responseResult = this.apc.DeviceInstance.GetTaskResult(header.ID.ToString());
                            if (instrumentRespond.IsCorrect && responseResult.IsCorrect)
                            {
                                DIInstrument instrument = instrumentRespond.Result;

                                // A result is appended to the existing header for the same
                                // instrument ID; otherwise a new header is started with this
                                // result as its first entry.
                                _811A.TaskInfoHeader taskInfo = tasks.Where(t => t.Instrument.ID == instrument.ID).FirstOrDefault();
                                if (taskInfo != null)
                                {
                                    taskInfo.ResultInfos.Add(new _811A.ResultInfo
                                    {
                                        Result = responseResult.Result,
                                        ResutlType = header.ResultType.ToString(),
                                        ExecuteDateTime = header.ExecuteDateTime
                                    });
                                }
                                else
                                {
                                    tasks.Add(new _811A.TaskInfoHeader
                                    {
                                        Instrument = instrument,
                                        ResultInfos = new List<_811A.ResultInfo>() 
                                            {
                                                new _811A.ResultInfo
                                                {
                                                    Result = responseResult.Result,
                                                    ResutlType = header.ResultType.ToString(),
                                                    ExecuteDateTime = header.ExecuteDateTime
                                                }
                                            }
                                    });
                                }
                            }
                        }

                        // FolderCount bounds how many subfolders BuidlTreeView asks for at each
                        // level. If this call fails, the value from an earlier refresh stays in
                        // place.
                        iResponse<int> SizeRespond = this.apc.DeviceInstance.GetFoldersCount();
                        if (SizeRespond.IsCorrect)
                        {
                            FolderCount = SizeRespond.Result;
                        }                   

                        // The root is named after the device model and tagged with an ID in the
                        // "N" text format, the same format BuidlTreeView uses for folder tags and
                        // GroupID comparison, so instruments are matched to it by string.
                        TreeNode root = new TreeNode(apc.Model) { Name = apc.Model, Tag = Guid.Empty.ToString("N"), StateImageIndex = 0 };
                        AddFolderNode(this.tvTasks.Nodes, root);

                        // A single group with the same empty ID stands for the top level, so
                        // BuidlTreeView asks the device for the folders under that ID.
                        List<DITGroup> edits = new List<DITGroup>() { 
                            new DITGroup(){
                             ID = Guid.Empty
                            }
                        };
                        foreach (DITGroup folder in edits)
                        {
                            // BuidlTreeView removes every header it places from tasks, so headers
                            // whose GroupID matches no folder it reaches remain in the list and
                            // get no node.
                            BuidlTreeView(root, folder, tasks);
                        }
                    }
                    // The device is closed and RefreshEnd runs whether or not any results were
                    // found. Neither happens when apc is null.
                    apc.Close();
                    RefreshEnd(this);             
                }
            }
            catch (Exception e)
            {
                // Any failure, including a throwing device call, is logged first.
                LogWrapper.Exception(e);
                // Closing the window aborts this thread; the form is going away then.
                if (e is System.Threading.ThreadAbortException)
                    return;
                // For other failures the UI is restored through RefreshEnd before the error
                // message is shown, so the form does not stay in its loading state.
                RefreshEnd(this);
                MessageBox.Show(e.Message, iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Finishes a refresh on the UI thread, re-invoking itself through Invoke when called from
        /// another thread. It then reveals the tree, hides the loading indicator and sets the
        /// initial selection.
        /// </summary>
        private void RefreshEnd(object sender)
        {
            if (this.tvTasks.InvokeRequired)
            {
                RefreshEndEventHandle d = new RefreshEndEventHandle(RefreshEnd);
                this.Invoke(d, new object[] { sender });
            }
            else
            {

                this.tvTasks.Visible = true;
                this.loadingCircle1.Visible = false;
                this.loadingCircle1.Active = false;
                this.tabPanelTask.Enabled = true;
             
                // The handler is attached before the first node is selected, so the selection
                // below raises AfterSelect.
                this.tvTasks.AfterSelect += new TreeViewEventHandler(tvTasks_AfterSelect);
                if (this.tvTasks.Nodes.Count > 0)
                {
                    this.tvTasks.SelectedNode = this.tvTasks.Nodes[0];                    
 
                    // Each top-level node's text gets its number of direct children appended,
                    // counting folders and instrument nodes alike but not deeper descendants.
                    // Example: a root with two folders and one instrument shows as its model name
                    // followed by "(3)".
                    for (int j = 0; j < this.tvTasks.Nodes.Count; j++)
                    {
                        int childcount = this.tvTasks.Nodes[j].Nodes.Count;
                        this.tvTasks.Nodes[j].Text = this.tvTasks.Nodes[j].Text + "(" + childcount.ToString() + ")";
                    }

                    this.tvTasks.Nodes[0].Expand();
                
                    // Selecting the root's first child replaces the root selection, which raises
                    // AfterSelect a second time.
                    if (this.tvTasks.Nodes[0].Nodes.Count > 0)
                    {
                        this.tvTasks.SelectedNode = this.tvTasks.Nodes[0].Nodes[0];                       
                    }
                    
                    this.tvTasks.Nodes[0].EnsureVisible();
                }

                this.Cursor = Cursors.Default;

                if (tvTasks.Nodes != null && tvTasks.Nodes.Count > 0)
                {
                   toolStripStatusLabel1.Text = iResource.GetString("Ready");
                }

                // Delete-all is enabled as soon as any top-level node has a child. It is not
                // disabled here, so its earlier state is kept when no node has children.
                foreach (TreeNode item in tvTasks.Nodes)
                {
                    if (item.Nodes.Count > 0)
                    {                       
                        this.btnTaskDeleteAll.Enabled = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the children of the selected node from the device while keeping the instrument
        /// headers already loaded, marshalling itself to the UI thread first.
        /// </summary>
        private void RefreshTasks(object sender)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<object>(RefreshTasks), sender);
                return;
            }
            if (this.tvTasks.SelectedNode.Nodes.Count > 0)
            {
                // The handler is detached while the loop moves the selection, so each change does
                // not load result details. It is reattached after the loop.
                this.tvTasks.AfterSelect -= new TreeViewEventHandler(tvTasks_AfterSelect);
                foreach (TreeNode node in this.tvTasks.SelectedNode.Nodes)
                {
                    // Moving the selection does not change what the loop visits, because foreach
                    // took the collection from the node that was selected when the loop began.
                    this.tvTasks.SelectedNode = node;
                    // A folder's tasks are taken from its nodes before they are cleared, and placed
                    // again with its subfolders read anew from the device.
                    List<TreeNode> nodes = new List<TreeNode>();
                    // GetAllNodes gathers every descendant, so headers in nested folders are
                    // recovered along with direct ones before Clear drops them.
                    GetAllNodes(node, nodes);
                    this.tvTasks.SelectedNode.Nodes.Clear();
                    // A task outside any folder carries its TaskInfoHeader, not a folder id.
                    if (Guid.TryParse(node.Tag.ToString(), out Guid id))
                        BuidlTreeView(node, new DITGroup() { ID = id }, nodes.Select(n => n.Tag).OfType<_811A.TaskInfoHeader>().ToList());
                }

                // The cursor and the handler are reset only when the selected node had children;
                // tabPanelTask is re-enabled in either case.
                this.Cursor = Cursors.Default;
                this.tvTasks.AfterSelect += new TreeViewEventHandler(tvTasks_AfterSelect);
            }
            tabPanelTask.Enabled = true;
        }
        /// <summary>
        /// Deletes results on the device and from the loaded headers. It deletes either the checked
        /// or highlighted rows of the selected instrument, or every result under every node when
        /// IsDeleteAll is true. Only the outcome of the last ClearResult call decides which message
        /// is shown.
        /// </summary>
        public void Delete(bool IsDeleteAll)
        {
            if (this.tvTasks.SelectedNode != null && this.tvTasks.SelectedNode.Nodes != null)
            {
                if (MessageBox.Show(iResource.GetString("ConfirmDeletion"), iResource.GetString("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    iAPCA target = this.instrument as iAPCA;
                    bool result = true;
                    if (!IsDeleteAll)
                    {
                        // Rows of clbTaskResults are filled from this header's ResultInfos in the
                        // same order, so a row index is also the index of its result.
                        _811A.TaskInfoHeader taskHeader = tvTasks.SelectedNode.Tag as _811A.TaskInfoHeader;                    
                        List<int> indexes = new List<int>();
                        for (int i = 0; i < this.clbTaskResults.Items.Count; i++)
                        {

                            // A row counts as chosen if it is either checked or highlighted.
                            if (this.clbTaskResults.GetItemChecked(i) || this.clbTaskResults.GetSelected(i))
                            {
                                indexes.Add(i);
                            }
                        }

                        // With no row chosen, the method returns after the confirmation without
                        // any message.
                        if (indexes.Count == 0)
                        {
                            return;
                        }

                        // Walking the indexes from the end removes higher positions first, so the
                        // lower indexes stay valid. Example: with rows 0 and 2 chosen, index 2 is
                        // removed and then index 0. Removing 0 first would have shifted the second
                        // target to index 1.
                        for (int i = indexes.Count - 1; i >= 0; i--)
                        {
                            // A result is removed from the header only when the device confirms
                            // clearing it, so failed ones stay listed. result is overwritten on
                            // each pass, so a failure followed by a success still reports success.
                            result = target.DeviceInstance.ClearResult(taskHeader.ResultInfos[indexes[i]].Result.ID.ToString()).IsCorrect;
                            if (result)
                                taskHeader.ResultInfos.RemoveAt(indexes[i]);
                        }
                    }
                    else
                    {
                        // GetAllNodes collects only the descendants of each top-level node, so the
                        // top-level nodes themselves are not visited. Folder nodes carry string
                        // tags and are passed over by the TaskInfoHeader check.
                        List<TreeNode> nodes = new List<TreeNode>();
                        foreach (var node in tvTasks.Nodes)
                        {
                            GetAllNodes(node as TreeNode, nodes);
                        }
                        foreach (var item in nodes)
                        {
                            this.tvTasks.SelectedNode = item;
                            var taskHeader = item.Tag as _811A.TaskInfoHeader;
                            if(taskHeader!=null)
                            {
                                // Results are cleared from last to first so that RemoveAt does not
                                // shift entries still to be visited.
                                for (int j = taskHeader.ResultInfos.Count - 1; j >= 0; j--)
                                {
                               
                                    result = target.DeviceInstance.ClearResult(taskHeader.ResultInfos[j].Result.ID.ToString()).IsCorrect;
                                    if (result)
                                        taskHeader.ResultInfos.RemoveAt(j);
                                }
                            }
                        }


                        // The buttons are disabled even if some results could not be cleared. When
                        // there were no results at all, result stays true and success is reported.
                        this.btnTaskDeleteAll.Enabled = false;
                        this.btnTaskDelete.Enabled = false;
                        this.btnTaskExport.Enabled = false;
                    }
                    
                    MessageBox.Show(result ? iResource.GetString("DeleteSuccess") : iResource.GetString("DeleteFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, result ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                }
            
            
            }
        }


        /// <summary>
        /// Fills rootNode on the UI thread: first the instruments whose group matches its tag, then
        /// one node per subfolder the device lists under folder, recursing into each. Matched
        /// headers are removed from taskInfoHeaders, so each one appears at most once in the tree.
        /// </summary>
        private void BuidlTreeView(TreeNode rootNode, DITGroup folder, List<_811A.TaskInfoHeader> taskInfoHeaders)
        {
            // Nested calls run inside this delegate on the UI thread, where Control.Invoke runs
            // the delegate directly, so the recursion stays synchronous. The device folder queries
            // therefore also run on the UI thread.
            this.Invoke(new MethodInvoker(() =>
            {

                List<TreeNode> nodes = new List<TreeNode>();

                if (taskInfoHeaders != null && taskInfoHeaders.Count > 0)
                {
                    // i advances only when the current header stays, because Remove shifts the
                    // next header into position i. Example under tag g1 with [A in g1, B in g2, C
                    // in g1]: A is taken, B is kept and i becomes 1, then C is taken, leaving [B].
                    for (int i = 0; i < taskInfoHeaders.Count; )
                    {
                        // The comparison is textual: GroupID is formatted with "N" to match the
                        // folder tags, which are stored in the same format.
                        if (taskInfoHeaders[i].Instrument.GroupID.ToString("N") == rootNode.Tag.ToString())
                        {
                            TreeNode node = new TreeNode(taskInfoHeaders[i].Instrument.Name) { Tag = taskInfoHeaders[i] };
                            node.StateImageKey = GetImageKey(taskInfoHeaders[i].Instrument.Category);
                            nodes.Add(node);
                            taskInfoHeaders.Remove(taskInfoHeaders[i]);
                        }
                        else
                        {
                            i++;
                        }
                    }
                }

                // With a FolderCount of zero no subfolders are requested, so only instruments that
                // directly match rootNode's tag are shown.
                if (FolderCount > 0)
                {
                    // Asks for up to FolderCount folders, starting at index 0, whose parent is
                    // folder.ID. The total folder count serves as the upper bound for every level.
                    iResponse<List<DITGroup>> respond = this.apc.DeviceInstance.GetFolderList(0, FolderCount, folder.ID.ToString("N"));

                    if (respond.IsCorrect)
                    {
                        List<DITGroup> files = respond.Result;

                        if (files.Count > 0)
                        {
                            foreach (DITGroup newFolder in files)
                            {
                                // Folder nodes are tagged with their ID text, which both the
                                // GroupID match in the recursion and the Guid.TryParse in
                                // RefreshTasks rely on.
                                TreeNode node = new TreeNode(newFolder.Name) { Name = newFolder.Name, Tag = newFolder.ID.ToString("N"), StateImageIndex = 0 };
                                nodes.Add(node);                   
                                // The recursion fills the new node before it is attached, so each
                                // subtree is added whole.
                                BuidlTreeView(node, newFolder, taskInfoHeaders);
                            }
                        }
                    }
                }
                // Instrument nodes come before folder nodes in the final order because they were
                // collected first.
                rootNode.Nodes.AddRange(nodes.ToArray());
            }));
        }

        #region 任务 - 绑定checklistbox
        /// <summary>
        /// Shows the results of the taskInfoHeader field in the checklist and loads the details of
        /// its first result. The field must already refer to the selected instrument's header.
        /// </summary>
        private void tvTasks_AfterSelect()
        {
            this.clbTaskResults.Items.Clear();
            // Rows are added in ResultInfos order, which Delete relies on to map row indexes back
            // to results.
            this.clbTaskResults.Items.AddRange(taskInfoHeader.ResultInfos.ToArray());
            // Checks the first row when the selected header holds at least one result.
            if (this.clbTaskResults.Items.Count > 0)
                this.clbTaskResults.SetItemChecked(0, true);
            this.lstTaskDataResult.Clear();
            // With no results, the detail list stays empty and the header labels keep whatever
            // text they had before.
            if (taskInfoHeader.ResultInfos.Count > 0)
                LoadTaskResultBySelectedItem(taskInfoHeader.ResultInfos.FirstOrDefault());  

            // The cache folder is created on demand each time a node's results are shown.
            if (!Directory.Exists(CACHE_FILE_PATH))
            {
                Directory.CreateDirectory(CACHE_FILE_PATH);
            }
        }
        #endregion

        /// <summary>
        /// Maps an instrument category to the StateImageKey of its tree node. ValveOpeningMeter,
        /// IIConverter and any category not listed share the PressureDialGauge key.
        /// </summary>
        private string GetImageKey(InstrumentCategory category)
        {
            string key = string.Empty;
                switch (category)
                {
                    case InstrumentCategory.PressureDialGauge:
                        key = "PressureDialGauge";
                        break;
                    case InstrumentCategory.PressureDigitalGauge:
                        key = "PressureDigitalGauge";
                        break;
                    case InstrumentCategory.PressureTransmitter:
                        key = "PressureTransmitter";
                        break;
                    case InstrumentCategory.PressureSwitch:
                        key = "PressureSwitch";
                        break;
                    case InstrumentCategory.IPConverter:
                        key = "IPConverter";
                        break;
                    case InstrumentCategory.ValveOpeningMeter:
                        key = "PressureDialGauge";
                        break;
                    case InstrumentCategory.ElectricContactPressureGauge:
                        key = "ElectricContactPressureGauge";
                        break;
                    case InstrumentCategory.IIConverter:
                        key = "PressureDialGauge";
                        break;
                    case InstrumentCategory.PressureTransducer:
                        key = "PressureTransducer";
                        break;
                    default:
                        key = "PressureDialGauge";
                        break;
                }
            
            return key;
        }

        #region 跨线程调用
        /// <summary>
        /// Appends data under the currently selected node, re-invoking itself on the UI thread when
        /// needed.
        /// </summary>
        private void TreeViewSelectedAdd(object sender, TreeNode data)
        {
            if (this.tvTasks.InvokeRequired)
            {
                TreeViewAddEventHandle d = new TreeViewAddEventHandle(TreeViewSelectedAdd);
                this.Invoke(d, new object[] { sender, data });
            }
            else
            {
                this.tvTasks.SelectedNode.Nodes.Add(data);
            }
        }
        #endregion

        /// <summary>
        /// Collects every descendant of tn depth-first, each parent before its children. tn itself
        /// is not added.
        /// </summary>
        private void GetAllNodes(TreeNode tn, List<TreeNode> allNodes)
        {
            foreach (TreeNode node in tn.Nodes)
            {
                allNodes.Add(node);
                //递归调用  
                GetAllNodes(node, allNodes);
            }
        }



        /// <summary>
        /// Adds Node on the UI thread unless a direct child already has the same Name. Deeper
        /// levels are not searched, because Find is called with searchAllChildren set to false.
        /// </summary>
        private void AddNodeIfNotExistName(TreeNodeCollection BodyNodes, TreeNode Node)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                if (BodyNodes.Find(Node.Name, false).Length == 0)
                {
                    BodyNodes.Add(Node);
                }
            }));
        }

        /// <summary>
        /// Adds Node on the UI thread without any duplicate check, and does nothing when the
        /// collection is null.
        /// </summary>
        private void AddFolderNode(TreeNodeCollection BodyNodes, TreeNode Node)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                if (BodyNodes != null)
                    BodyNodes.Add(Node);
            }));
        }

        /// <summary>
        /// Works like AddNodeIfNotExistName but compares the Tag values of the direct children, so
        /// nodes with the same name but different tags can both be added.
        /// </summary>
        private void AddNodeIfNotExistName_DUT(TreeNodeCollection BodyNodes, TreeNode Node)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                bool isEquals = false;
                foreach (TreeNode item in BodyNodes)
                {
                    if (item.Tag.Equals(Node.Tag))
                    {
                        isEquals = true;
                        break;
                    }
                }
                if (!isEquals)
                {
                    BodyNodes.Add(Node);
                }
            }));
        }

        #region screenControl-synchronization
        /// <summary>
        /// Empties the results checklist and resets the header labels and detail list.
        /// </summary>
        private void InitializeForm()
        {
            this.clbTaskResults.Items.Clear();
            this.clbTaskResults.Refresh();

            InitializeHeader();
        }

        /// <summary>
        /// Resets only labels that are direct children of tableLayoutPanel1 and whose names contain
        /// lblData or lblName; other labels keep their text.
        /// </summary>
        private void InitializeHeader()
        {
            foreach (var item in tableLayoutPanel1.Controls)
            {
                if (item is Label)
                {
                    Label label = (Label)item;                    
                    if (label.Name.Contains("lblData"))
                    {
                        label.Text = DEFAULT_STRING;
                    }
                    if (label.Name.Contains("lblName"))
                    {
                        label.Text = DEFAULT_STRING;
                    }
                }
            }
            this.lstTaskDataResult.Clear();
            this.lstTaskDataResult.Refresh();
        }

        /// <summary>
        /// Clears the header and fills it for one result, choosing the setter from the instrument's
        /// category. Balance, Unkown and any unlisted category leave the header blank.
        /// </summary>
        private void LoadTaskResultBySelectedItem(_811A.ResultInfo ResultInfo)
        {
            // The contact tab is removed at the start of every load, before the category is
            // examined.
            tabControl1.TabPages.Remove(tabPageContact);
            
                InitializeHeader();

                switch (taskInfoHeader.Instrument.Category)
                {
                    case InstrumentCategory.PressureDialGauge:
                        SetPressureDialGauge(ResultInfo);
                        break;
                    case InstrumentCategory.PressureDigitalGauge:
                        SetPressureDigitalGauge(ResultInfo);
                        break;
                    case InstrumentCategory.PressureTransmitter:
                        SetPressureTransmitter(ResultInfo);
                        break;
                    case InstrumentCategory.PressureSwitch:
                        SetPressureSwitch(ResultInfo);
                        break;
                    case InstrumentCategory.IPConverter:
                        SetIPCovert(ResultInfo);
                        break;
                    case InstrumentCategory.ValveOpeningMeter:
                        SetValveOpeningMeter(ResultInfo);
                        break;
                    case InstrumentCategory.ElectricContactPressureGauge:
                        SetElectricContactPressureGauge(ResultInfo);
                        break;
                    case InstrumentCategory.IIConverter:
                        SetIIConverter(ResultInfo);
                        break;
                    case InstrumentCategory.PressureTransducer:
                        SetPressureTransducer(ResultInfo);
                        break;
                    case InstrumentCategory.Balance:
                        break;
                    case InstrumentCategory.Unkown:
                        break;
                }
            
        }

        #region PressureDialGauge
        #region 设置header
        /// <summary>
        /// Fills the header for a dial gauge result and also copies each displayed value into a
        /// matching form field. The header's instrument must be a DIPressureDialGauge. The tapping
        /// flag then chooses one of two sets of general, header and data setters.
        /// </summary>
        private void SetPressureDialGauge(_811A.ResultInfo ResultInfo)
        {
            SetBaseInfo(taskInfoHeader, ResultInfo);
            DIPressureDialGauge instrument = taskInfoHeader.Instrument as DIPressureDialGauge;
            
            lblName1.Text = iResource.GetString("Name");            
            this.TaskName = lblData1.Text = instrument.Name;

            lblName2.Text = iResource.GetString("XLH");            
            this.SerialNumber = lblData2.Text = instrument.SN;

            lblName3.Text = iResource.GetString("Model");
            this.ModuleModel = lblData3.Text = instrument.Model;

            lblName4.Text = iResource.GetString("bpPressureType");
            // The pressure type text is derived from PType by GetPTypeByPressureRange.
            this.PType = lblData4.Text = GetPTypeByPressureRange(instrument.PType);

            lblName5.Text = iResource.GetString("ExecuteTime");            
            // Only the date part of the execution time is shown, as year-month-day.
            this.ExecuteTime = lblData5.Text = ResultInfo.Result.ExecuteDateTime.ToString("yyyy-MM-dd");

            lblName6.Text = iResource.GetString("AmbientTemperature");
            string temperture = ResultInfo.Result.Temperature.ToString();
            // The unit text comes from parsing TempUnitID with Selbera.Domain.Unit.Parse and is
            // appended to the temperature with no space.
            string temptureUnit= Selbera.Domain.Unit.Parse(ResultInfo.Result.TempUnitID).ToString();
            this.AmbientTemperature = lblData6.Text = string.Format("{0}{1}", temperture, temptureUnit);

            lblName7.Text = iResource.GetString("Humidity");
            string humidity = ResultInfo.Result.Humidity.ToString();
            this.Humidity = lblData7.Text = string.Format("{0}%RH", humidity);

            DITRange range = taskInfoHeader.Instrument.InputRange;
            // The range's unit name is kept in InputingUnit and used for the range text below.
            InputingUnit = range.Unit.Name; 
            
            lblName8.Text = iResource.GetString("Range");
            // The range is shown as "(LRV~URV)unit"; for example, LRV 0, URV 1.6 and unit MPa give
            // "(0~1.6)MPa".
            this.InputRange = lblData8.Text = string.Format("({0}~{1}){2}", range.LRV.ToString(),
                 range.URV.ToString(), InputingUnit);

            lblName9.Text = iResource.GetString("TheAccuracyOf");
            // Accuracy is taken from the first error entry only, and the same text is stored in
            // both Tolerance and InputModuleAccuracy.
            this.Tolerance = InputModuleAccuracy = lblData9.Text = string.Format("{0}{1}",
                instrument.TError.Errors[0].Tolerace.GetTolerange().Value,
                instrument.TError.Errors[0].Tolerace.ToleranceUnit.Name);

            lblName10.Text = iResource.GetString("Resolution");
            // The resolution is the scale division followed by the input range's unit name.
            this.Resolution = lblData10.Text = string.Format("{0}{1}", instrument.ScaleDivision.ToString(),taskInfoHeader.Instrument.InputRange.Unit.Name);

            lblName21.Text = iResource.GetString("Owner");
            this.OwnerName = lblData21.Text = instrument.Owner;

            lblName22.Text = iResource.GetString("Location");
            this.LocationName = lblData22.Text = instrument.Location;

            lblName23.Text = iResource.GetString("Note");
            this.NoteName = lblData23.Text = instrument.Note;

            // The tapping flag comes from the result's process settings read as
            // DITDialGaugeProcessTestSettings. It is kept in isTapEnable, and its localized text
            // goes into strTapping below.
            isTapEnable = (ResultInfo.Result.TestInfo.ProcessSetting as DITDialGaugeProcessTestSettings).TapEnable;

            if (isTapEnable)
            {
                strTapping = iResource.GetString("Tapping_Enable");
                SetTappingGeneralInfo(taskInfoHeader, ResultInfo);
                SetTappingHeader(taskInfoHeader, ResultInfo);
                SetTappingData(taskInfoHeader, ResultInfo);
            }
            else
            {
                strTapping = iResource.GetString("Tapping_Disable");
                SetTypicalGeneralErrorInfo(taskInfoHeader, ResultInfo);
                SetTypicalGeneralHeader(taskInfoHeader, ResultInfo);
                SetTypicalGeneralData(taskInfoHeader, ResultInfo);
            }
        }
        #endregion
        #endregion

        #endregion
    }
}
