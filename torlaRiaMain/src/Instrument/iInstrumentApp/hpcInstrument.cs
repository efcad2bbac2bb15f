/*
 * Shows the tasks and data-logger records stored on one instrument and lets the user delete them,
 * with every call going through the iHPC interface that the instrument is cast to. On the task
 * side, the refresh dialog supplies query conditions, and they are kept so that deletions can
 * rerun the same query. Selecting a task loads its details, result headers and a category panel,
 * and selecting a result fills one row per data point. On the logger side, refresh lists the
 * records by count, and selecting one loads its interval, statistics and samples. Reads go through
 * Read, which closes the device afterwards, and closing the form closes it as well.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Selbera.Comm.Devices.DataLogger;
using Selbera.Comm.Devices.HPCTask;
using torlaRia.Main.Instrument.iInstrumentApp.Controls;
using torlaRia.Main.Instrument.iInstrumentApp.Controls.IHPC;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    /// <summary>
    /// HPC (ConST810 / Telveria760) 控制台：任务（按刷新条件查询的仪表、其校准结果与数据、任务类型面板）
    /// 与数据记录仪（记录、配置、统计与数据），均经 iHPC 读取与删除。
    /// </summary>
    public partial class hpcInstrument : Form
    {
        /// <summary>
        /// Set in the constructor by an `as` cast, so it is null when the instrument passed in does
        /// not implement iHPC.
        /// </summary>
        iHPC hpc = null;
        /// <summary>
        /// 上一次刷新的条件，删除后按它重新查询
        /// </summary>
        DIQueryInstumentConditions conditions = null;

        public hpcInstrument(iInstrument inst)
        {
            InitializeComponent();
            hpc = inst as iHPC;
            // Looks up a display name for this serial number in the profile file; the title falls
            // back to the serial number when no name is stored, giving "Model (SerialNumber)".
            String sideFix = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            this.Text = String.Format("{0} ({1})", inst.Model, String.IsNullOrEmpty(sideFix) ? inst.SerialNumber : sideFix);
        }

        private void hpcInstrument_FormClosing(object sender, FormClosingEventArgs e)
        {
            hpc.Close();
        }

        #region 任务

        private void btnTaskRefresh_Click(object sender, EventArgs e)
        {
            TaskRefreshConfig refresh = new TaskRefreshConfig();
            // Only OK replaces the stored conditions; Cancel keeps the previous conditions and
            // leaves the lists as they are.
            if (refresh.ShowDialog() == DialogResult.OK)
            {
                conditions = refresh.InstrumentConditions;
                RefreshTasks();
            }
        }

        private void RefreshTasks()
        {
            // Every dependent view is cleared before the null check, so an early return still
            // leaves no rows from an earlier task or result on screen.
            lstTasks.Items.Clear();
            lstResults.Items.Clear();
            lstResultData.Items.Clear();
            pnlTypeControl.Controls.Clear();
            lblTaskInfo.Text = string.Empty;
            // Conditions stay null until the refresh dialog is first confirmed, so a delete made
            // before any refresh leaves the task list empty.
            if (conditions == null)
                return;
            toolStripStatusLabel1.Text = iResource.GetString("Refreshing");
            Read(() =>
            {
                foreach (DIInstrumentBriefInfo brief in hpc.GetQueryInstrument(conditions))
                {
                    // The brief info rides in Tag, so selection, deletion and SelectedTaskIds can
                    // read InstrumentID without querying again.
                    lstTasks.Items.Add(new ListViewItem(new string[] { brief.Name, brief.Category.ToString() }) { Tag = brief });
                }
            });
            // Reached even when the query failed, because Read catches and logs the exception.
            toolStripStatusLabel1.Text = iResource.GetString("Ready");
        }

        /// <summary>
        /// 经 hpc 读取：读取期间显示等待光标，异常只记入日志，读完（成功与否）都关闭设备
        /// </summary>
        private void Read(Action read)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // An exception stops the rest of the lambda, so rows added before the failure stay
                // in the lists.
                read();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                hpc.Close();
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 选中的任务：其配置、结果概要，以及按类型的任务面板
        /// </summary>
        private void lstTasks_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs again when the selection is cleared, which is why the views are emptied before
            // the count check.
            lstResults.Items.Clear();
            lstResultData.Items.Clear();
            pnlTypeControl.Controls.Clear();
            if (lstTasks.SelectedItems.Count == 0)
                return;
            // With several tasks selected, only the first one drives the detail views.
            DIInstrumentBriefInfo brief = (DIInstrumentBriefInfo)lstTasks.SelectedItems[0].Tag;
            Read(() =>
            {
                DIInstrument instrument = hpc.GetTaskInstrument(brief.InstrumentID);
                // A null instrument leaves the label empty instead of showing stale text.
                lblTaskInfo.Text = instrument == null ? string.Empty :
                    string.Format("{0}  SN: {1}  {2}: {3}", instrument.DeviceName, instrument.SN, iResource.GetString("Repeats"), instrument.Repeats);
                foreach (DITestResultInfoHeader header in hpc.GetInstrumentResultHeader(brief.InstrumentID))
                {
                    lstResults.Items.Add(new ListViewItem(new string[] { header.ResultType.ToString(), header.Operator,
                        header.ExecuteDateTime.ToString("yyyy-MM-dd HH:mm:ss"), header.IsPassed.ToString() }) { Tag = header });
                }
                // Inside the same Read, so a failure while loading headers also skips building the
                // panel.
                ShowTypeControl(brief.Category);
            });
        }

        /// <summary>
        /// 开关、变送器和信号源（I/P转换器、阀门开度）类任务各有其面板
        /// </summary>
        private void ShowTypeControl(InstrumentCategory category)
        {
            UserControl control = null;
            // Any other category leaves control null, and the panel stays empty, which also makes
            // export return without doing anything.
            switch (category)
            {
                case InstrumentCategory.PressureSwitch:
                    control = new Controls.IHPC.ucSwitch();
                    break;
                case InstrumentCategory.PressureTransmitter:
                    control = new Controls.IHPC.ucTransmitter();
                    break;
                case InstrumentCategory.IPConverter:
                case InstrumentCategory.ValveOpening:
                    control = new ucSingalSource();
                    break;
            }
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                // A new panel is created on each selection; the selection handler has already
                // cleared the previous one from pnlTypeControl.
                pnlTypeControl.Controls.Add(control);
                ((ITypeUControlBase)control).ShowTaskData();
            }
        }

        /// <summary>
        /// 选中结果的各循环数据（输入/输出，上行/下行）
        /// </summary>
        private void lstResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstResultData.Items.Clear();
            if (lstResults.SelectedItems.Count == 0)
                return;
            DITestResultInfoHeader header = (DITestResultInfoHeader)lstResults.SelectedItems[0].Tag;
            Read(() =>
            {
                DITestResultInfo result = hpc.GetInstrumentResult(header.Id);
                if (result != null && result.ProcessDatas != null)
                {
                    // The row count for each cycle is the length of InputUpDatas. The other three
                    // arrays are padded through Value. For example, a cycle with 3 input-up points
                    // and 2 output-down points gives 3 rows, and the third row has an empty
                    // output-down cell.
                    for (int cycle = 0; cycle < result.ProcessDatas.Length; cycle++)
                    {
                        DITestProcessData data = result.ProcessDatas[cycle];
                        int points = data.InputUpDatas == null ? 0 : data.InputUpDatas.Length;
                        for (int i = 0; i < points; i++)
                        {
                            // Cycle numbers are shown 1-based.
                            lstResultData.Items.Add(new ListViewItem(new string[] { (cycle + 1).ToString(),
                                Value(data.InputUpDatas, i), Value(data.OutputUpDatas, i), Value(data.InputDownDatas, i), Value(data.OutputDownDatas, i) }));
                        }
                    }
                }
            });
        }

        private static string Value(float[] values, int index)
        {
            // Returns an empty cell when the array is null or shorter than index, and formats with
            // the current culture, so the decimal separator follows the system.
            return values != null && index < values.Length ? values[index].ToString(CultureInfo.CurrentCulture) : string.Empty;
        }

        private List<Guid> SelectedTaskIds()
        {
            // Collects the InstrumentID of every selected task, not just the first.
            return lstTasks.SelectedItems.Cast<ListViewItem>().Select(item => ((DIInstrumentBriefInfo)item.Tag).InstrumentID).ToList();
        }

        private bool Confirm(string key)
        {
            // True only when the user picks Yes; the caption is left empty.
            return MessageBox.Show(iResource.GetString(key), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        private void btnTaskDelete_Click(object sender, EventArgs e)
        {
            List<Guid> ids = SelectedTaskIds();
            // The && short-circuits, so no confirmation appears when nothing is selected.
            if (ids.Count > 0 && Confirm("MSGDeleteLogger"))
            {
                hpc.DeleteInstruments(ids);
                // Reruns the stored conditions so the list reflects the deletion.
                RefreshTasks();
            }
        }

        private void btnTaskDeleteAll_Click(object sender, EventArgs e)
        {
            if (Confirm("MSGDeleteLoggerAll"))
            {
                hpc.DeleteAllInstruments();
                RefreshTasks();
            }
        }

        /// <summary>
        /// 删除选中的结果；未选结果时删除选中任务的全部结果
        /// </summary>
        private void btnResultDelete_Click(object sender, EventArgs e)
        {
            // Ids of every selected result row.
            List<Guid> ids = lstResults.SelectedItems.Cast<ListViewItem>().Select(item => ((DITestResultInfoHeader)item.Tag).Id).ToList();
            List<Guid> tasks = SelectedTaskIds();
            if ((ids.Count > 0 || tasks.Count > 0) && Confirm("MSGDeleteLogger"))
            {
                // Selected results take precedence. Without them, all results of the first
                // selected task are deleted.
                if (ids.Count > 0)
                    hpc.DeleteResults(ids);
                else
                    hpc.DeleteThisResults(tasks[0]);
                // Calls the task selection handler directly to reload the details, result headers
                // and panel for the task that is still selected.
                lstTasks_SelectedIndexChanged(lstTasks, EventArgs.Empty);
            }
        }

        private void btnResultDeleteAll_Click(object sender, EventArgs e)
        {
            if (Confirm("MSGDeleteLoggerAll"))
            {
                hpc.DeleteAllResults();
                // Reloads the selected task so its now-empty result list is shown.
                lstTasks_SelectedIndexChanged(lstTasks, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 由选中任务的类型面板导出
        /// </summary>
        private void btnTaskExport_Click(object sender, EventArgs e)
        {
            // Export works from whichever category panel is currently shown.
            ITypeUControlBase control = pnlTypeControl.Controls.OfType<ITypeUControlBase>().FirstOrDefault();
            if (control == null)
                return;
            SaveFileDialog dialog = new SaveFileDialog() { Filter = "Excel (*.xls)|*.xls" };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The hpc instance is passed so the panel reads through the same device this form
                // uses.
                control.ExportTaskData(hpc, dialog.FileName, false);
            }
        }

        #endregion

        #region 数据记录仪

        private void btnLoggerRefresh_Click(object sender, EventArgs e)
        {
            lstLoggers.Items.Clear();
            lstLoggerData.Items.Clear();
            lblLoggerInfo.Text = string.Empty;
            Read(() =>
            {
                // The count is read first and passed to the brief query; a count of zero or less
                // skips that query entirely.
                int count = hpc.GetDataLoggerCount();
                if (count > 0)
                {
                    foreach (LoggerSqliteBriefInfo brief in hpc.GetDataLoggerBriefInfo(count))
                    {
                        lstLoggers.Items.Add(new ListViewItem(new string[] { brief.Name, brief.Operator,
                            brief.StartTime.ToString("yyyy-MM-dd HH:mm:ss"), brief.EndTime.ToString("yyyy-MM-dd HH:mm:ss") }) { Tag = brief });
                    }
                }
            });
        }

        /// <summary>
        /// 选中记录的配置、统计和数据（时间按记录间隔）
        /// </summary>
        private void lstLoggers_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstLoggerData.Items.Clear();
            if (lstLoggers.SelectedItems.Count == 0)
                return;
            LoggerSqliteBriefInfo brief = (LoggerSqliteBriefInfo)lstLoggers.SelectedItems[0].Tag;
            Read(() =>
            {
                LoggerInfo info = hpc.GetDataLoggerInfo(brief.Guid);
                StatisticsDataToSave statistics = hpc.GetStatisticsData(brief.Guid);
                lblLoggerInfo.Text = string.Format("{0}: {1} ms\r\nMax: {2}  Min: {3}  {4}: {5}", iResource.GetString("Interval"), info.Interval,
                    statistics.Max, statistics.Min, iResource.GetString("AveValue"), statistics.Average);
                // Asks for DataLength values, but the loop runs over the length actually returned.
                float[] values = hpc.GetDataLoggerDatas(brief.Guid, brief.DataLength);
                for (int i = 0; i < values.Length; i++)
                {
                    // The time column is index × Interval (ms) ÷ 1000.0, in seconds. For example,
                    // with Interval 500 the fourth row (i = 3) shows 1.5. The 1000.0 literal keeps
                    // fractions.
                    lstLoggerData.Items.Add(new ListViewItem(new string[] { (i + 1).ToString(), (i * info.Interval / 1000.0).ToString(CultureInfo.CurrentCulture),
                        values[i].ToString(CultureInfo.CurrentCulture) }));
                }
            });
        }

        private void btnLoggerDelete_Click(object sender, EventArgs e)
        {
            if (lstLoggers.SelectedItems.Count > 0 && Confirm("MSGDeleteLogger"))
            {
                // Only the first selected record is deleted, and its outcome picks the message
                // shown.
                bool deleted = hpc.DeleteDatalogger(((LoggerSqliteBriefInfo)lstLoggers.SelectedItems[0].Tag).Guid);
                MessageBox.Show(iResource.GetString(deleted ? "LogData_Delete_Succeed" : "LogData_Delete_Failed"), iResource.GetString("Message_Info"));
                // Reusing the refresh handler reloads the list and clears the info label and data
                // rows.
                btnLoggerRefresh_Click(sender, e);
            }
        }

        private void btnLoggerDeleteAll_Click(object sender, EventArgs e)
        {
            if (Confirm("MSGDeleteLoggerAll"))
            {
                // The return value is not read; the refresh that follows shows what remains.
                hpc.DeleteAllDataLogger();
                btnLoggerRefresh_Click(sender, e);
            }
        }

        #endregion
    }
}
