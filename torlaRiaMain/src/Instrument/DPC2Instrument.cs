/*
 * Runs the window for one DPC2 instrument, where the user manages the device's data logger
 * records, leak test records, snapshots and tasks. Most button handlers follow the same steps:
 * confirm, disable the list, call the iDPC2 instance, show the result, reload the list and reset
 * the buttons through SetControlState. The logger data grid is a virtual list that reads rows from
 * LoggerDatafileData one page at a time, using the pager's current page. The snapshot image loads
 * on a worker thread. Exceptions in handlers are written to LogWrapper and not shown to the user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;

using torlaRia.Main.Dialog;
using torlaRia.Main.Devices;

using Selbera.Comm.Core;
using Selbera.Log;

using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Devices.APC2.Task.Serialization;

using System.Globalization;


using torlaRia.Main.Messaging;
using torlaRia.Main.Base;
using System.Drawing;
using torlaRia.Main.Instrument.iUSBDevice;
using Aspose.Cells;


#pragma warning disable CS0612 // 超渡版本
#pragma warning disable CS0169 // 未使用成員
namespace torlaRia.Main.Instrument
{
    public partial class DPC2Instrument : Form
    {
        #region Constants
        const string StartTime = "0:0:0";
        const string EndTime = "23:59:59";
        const int SHEETNUMBER = 65500;
        /// <summary>
        /// One tenth of this value, 100000, is the number of logger rows on each page of the
        /// virtual list. RetrieveVirtualItem uses it to offset row indexes by page.
        /// </summary>
        const int SHEETNUMBERX = 1000000;
        private int FoldersCount = 0;
        private bool IsContinueReading = false;

        #endregion
        #region field(s)

        /// <summary>
        /// Name used in the window title and saved to the profile under the instrument's serial
        /// number. It falls back to the serial number when no name is saved.
        /// </summary>
        string GaugeName;
        /// <summary>
        /// Holds the logger records that the virtual list reads from. Each record has a time and a
        /// list of channel values.
        /// </summary>
        DataLoggerStruct LoggerDatafileData;
        PSVTestStruct selectedPSVTestData;
        int PackageCount = 10240;
        Object locker = new Object();
        /// <summary>
        /// Holds the constructor's instrument cast with as, so it is null when the instrument
        /// passed in is not an iDPC2.
        /// </summary>
        private iDPC2 InstrumentInstance
        {
            get;
            set;
        }
        /// <summary>
        /// Created on first use in btnRefreshTask_Click and then reused, so the query dialog keeps
        /// its state between openings.
        /// </summary>
        public TaskQueryCommon TaskQueryCommon
        {
            get;
            set;
        }

        #endregion
        #region Controls

        private IContainer components = null;

        #endregion
        #region Constructor(s)

        public DPC2Instrument(iInstrument inst)
        {
            InitializeComponent();
            // The style is always "Azure"; the style list handler applies the same value again.
            SetStyle("Azure");

            InstrumentInstance = inst as iDPC2;
            // The saved name is keyed by serial number, so a device keeps its custom name across
            // sessions and windows. An empty or missing value means no name was saved.
            string get = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            GaugeName = string.IsNullOrEmpty(get) ? inst.SerialNumber : get;

            Text = String.Format("{0} ({1})", inst.Model, GaugeName);

            Initialize();
        }

        #endregion

        #region UI controls event(s)

        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Applies "Azure" whatever item was picked, so changing the selection has no visible
            // effect.
            SetStyle("Azure");
        }

        private void rbtnCustomName_Click(object sender, EventArgs e)
        {
            // The dialog opens with the current name. On OK the name is changed, the title is
            // rebuilt, and the name is saved so the constructor can load it next time.
            Rename frm = new Rename(GaugeName);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                GaugeName = frm.name;
                Text = String.Format("{0} ({1})", InstrumentInstance.Model, GaugeName);
                iProfile.SetValue("GaugeName", InstrumentInstance.SerialNumber, GaugeName, GlobalParameters.ProfileFilePath);
            }
        }

        /// <summary>
        /// Stops the user from resizing any column. The change is cancelled and NewWidth is reset
        /// to the column's current width.
        /// </summary>
        private void lstList_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (e.ColumnIndex >= 0)
            {
                e.Cancel = true;
                e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
            }
        }

        /// <summary>
        /// Called by the ListView in virtual mode for each row it draws. ItemIndex counts from the
        /// top of the current page, and the page offset turns it into an index into the full record
        /// list.
        /// </summary>
        private void LstLoggingData_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // The offset is (Page - 1) * 1000000 / 10, evaluated left to right. On page 3,
            // ItemIndex 5 gives 2 * 1000000 / 10 + 5 = 200005, which is shown as row number
            // 200006.
            if (e.ItemIndex + (pagerControl1.Page - 1) * SHEETNUMBERX / 10 < LoggerDatafileData.DataLoggerFileData.Count)
            {
                int Index = e.ItemIndex + (pagerControl1.Page - 1) * SHEETNUMBERX / 10;
                ListViewItem item = new ListViewItem(new string[]
                {                                                
                  string.Format("{0}",Index+1),
                  LoggerDatafileData.DataLoggerFileData[Index].ChannelTime
                });
                // Adds one subitem per channel, each formatted to three decimals. A value of 1.5
                // is shown as "1.500".
                item.SubItems.AddRange(LoggerDatafileData.DataLoggerFileData[Index].ChnnelDatas.ConvertAll((t) => { return t.ToString("F3"); }).ToArray());
                e.Item = item;
            }
            else
            {
                // Past the end of the data the list still needs an item. A blank row is built with
                // the same shape: two cells for row number and time, then one cell for each
                // channel in the last record.
                ListViewItem item = new ListViewItem();
                int count = 2;
                while (count-- > 0)
                {
                    item.SubItems.Add(new ListViewItem.ListViewSubItem());
                }

                foreach (var c in LoggerDatafileData.DataLoggerFileData.LastOrDefault().ChnnelDatas)
                {
                    item.SubItems.Add(new ListViewItem.ListViewSubItem());
                }

                e.Item = item;
            }
            // The pager is shown whenever the list asks for a row, so it only appears once logger
            // data is on screen.
            pagerControl1.Visible = true;
        }

        /// <summary>
        /// Deletes the selected logger record by the Guid in its JSON info. Nothing happens unless
        /// the user confirms and a row is selected.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show(Resource.iResource.GetString("MSGDeleteLogger"), Resource.iResource.GetString("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes && lstLoggingList.SelectedIndices.Count > 0)
                {
                    lstLoggingList.Enabled = false;
                    // Each row's Tag holds the DataLoggerFileInfo it was built from; the Guid for
                    // the device call comes from there.
                    DataLoggerFileInfo dataLoggerFileInfo = (DataLoggerFileInfo)lstLoggingList.SelectedItems[0].Tag;
                    if (InstrumentInstance.DeleteFileByGuid(dataLoggerFileInfo.JsonLoggerInfo.Guid, DataManagerType.DataLoggerDataManager))
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Succeed"), Resource.iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Failed"), Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // The list is reloaded whether the delete worked or not. Buttons are reset as
                    // if nothing were selected, because the deleted row's selection is gone.
                    RefreshLogger();
                    SetControlState(LandDataType.DataLogger, false);
                }
            }
            catch (Exception ex)
            {
                // Errors from the device call or the dialogs are only logged. The list keeps the
                // Enabled = false set above, since this handler does not set it back.
                LogWrapper.Exception(ex);
            }
        }

        private void btnDeleteALL_Click(object sender, EventArgs e)
        {
            try
            {
                // This confirmation has an empty caption, unlike the single delete, which uses the
                // Message_Info caption.
                DialogResult result = MessageBox.Show(Resource.iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    lstLoggingList.Enabled = false;
                    if (InstrumentInstance.DeleteAllFiles(DataManagerType.DataLoggerDataManager))
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Succeed"), Resource.iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Failed"), Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    RefreshLogger();
                    SetControlState(LandDataType.DataLogger, false);
                }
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
                // SelectedItems[0] throws when no row is selected. The catch logs it and the
                // finally turns the controls back on.
                ExportCommon(DataManagerType.DataLoggerDataManager, lstLoggingList.SelectedItems[0]);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // Runs on success and on failure, so the tab and list are never left disabled
                // after an export.
                tabLogging.Enabled = true;
                lstLoggingList.Enabled = true;
            }
        }

        private void btnDataloggerExportAll_Click(object sender, EventArgs e)
        {
            try
            {
                tabLogging.Enabled = false;
                lstLoggingList.Enabled = false;
                // Exports every record of this data kind, not only the selected one.
                ExportAllCommon(DataManagerType.DataLoggerDataManager, false);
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

        private void lstLoggingList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            SetControlState(LandDataType.DataLogger, e.IsSelected);
        }

        /// <summary>
        /// Unlike the logger delete, the confirmation runs outside the try, and the reload runs in
        /// finally. The leak list is reloaded and its buttons reset even if the delete throws.
        /// </summary>
        private void btnDeleteLeak_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(Resource.iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes && lstLeakList.SelectedIndices.Count > 0)
            {
                try
                {

                    lstLeakList.Enabled = false;
                    // The Guid is read directly from the LeakTestFileInfo in the row's Tag.
                    LeakTestFileInfo dataLoggerFileInfo = (LeakTestFileInfo)lstLeakList.SelectedItems[0].Tag;
                    if (InstrumentInstance.DeleteFileByGuid(dataLoggerFileInfo.Guid, DataManagerType.LeakageTestDataManager))
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Succeed"), Resource.iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Failed"), Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
                finally
                {
                    // RefreshWorkLeak runs after every confirmed delete attempt, including one
                    // that threw.
                    RefreshWorkLeak();
                    SetControlState(LandDataType.LeakTest, false);
                }
            }
        }

        private void btnDeleteAllLeak_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show(Resource.iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    lstLeakList.Enabled = false;
                    if (InstrumentInstance.DeleteAllFiles(DataManagerType.LeakageTestDataManager))
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Succeed"), Resource.iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Failed"), Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    RefreshWorkLeak();
                    SetControlState(LandDataType.LeakTest, false);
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
                ((ToolStripItem)tabLeakTest).Enabled = false;
                lstLeakList.Enabled = false;
                ExportCommon(DataManagerType.LeakageTestDataManager, lstLeakList.SelectedItems[0]);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                ((ToolStripItem)tabLeakTest).Enabled = true;
                lstLeakList.Enabled = true;
            }
        }

        private void btnLeaktestExportAll_Click(object sender, EventArgs e)
        {
            try
            {
                ((ToolStripItem)tabLeakTest).Enabled = false;
                lstLeakList.Enabled = false;
                ExportAllCommon(DataManagerType.LeakageTestDataManager, false);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                ((ToolStripItem)tabLeakTest).Enabled = true;
                lstLeakList.Enabled = true;
            }
        }
        /// <summary>
        /// Field declared between the leak handlers; it is not used by any code in this file.
        /// </summary>
        LeakTestStruct fileData;
        private void lstLeakList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            SetControlState(LandDataType.LeakTest, e.IsSelected);
        }

        /// <summary>
        /// Deletes the selected snapshot. Unlike the leak delete, the reload and button reset are
        /// inside the try, so they are skipped if the delete throws.
        /// </summary>
        private void btnDeleteSnap_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(Resource.iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes && lstSnapList.SelectedIndices.Count > 0)
            {
                try
                {
                    lstSnapList.Enabled = false;
                    SnapShotFileInfo dataLoggerFileInfo = (SnapShotFileInfo)lstSnapList.SelectedItems[0].Tag;
                    if (InstrumentInstance.DeleteFileByGuid(dataLoggerFileInfo.Guid, DataManagerType.SnapShotDataManager))
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Succeed"), Resource.iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Failed"), Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    RefreshSnapshot();
                    SetControlState(LandDataType.Snapshot, false);
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }
        }

        private void btnDeleteAllSnap_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show(Resource.iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // The whole snapshot store on the device is cleared, not only the rows shown
                    // in the list.
                    lstSnapList.Enabled = false;
                    if (InstrumentInstance.DeleteAllFiles(DataManagerType.SnapShotDataManager))
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Succeed"), Resource.iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Failed"), Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    RefreshSnapshot();
                    SetControlState(LandDataType.Snapshot, false);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void btnExportSnap_Click(object sender, EventArgs e)
        {
            try
            {
                ((ToolStripItem)tabSnapShot).Enabled = false;
                lstSnapList.Enabled = false;
                ExportCommon(DataManagerType.SnapShotDataManager, lstSnapList.SelectedItems[0]);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                ((ToolStripItem)tabSnapShot).Enabled = true;
                lstSnapList.Enabled = true;
            }
        }

        private void btnExportAllSnap_Click(object sender, EventArgs e)
        {
            try
            {
                ((ToolStripItem)tabSnapShot).Enabled = false;
                lstSnapList.Enabled = false;
                ExportAllCommon(DataManagerType.SnapShotDataManager, false);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                ((ToolStripItem)tabSnapShot).Enabled = true;
                lstSnapList.Enabled = true;
            }
        }

        /// <summary>
        /// Loads the picked snapshot on a separate thread so the window stays responsive while the
        /// image is read.
        /// </summary>
        private void lstSnapList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (lstSnapList.SelectedIndices.Count > 0)
                {
                    // The list is disabled and the old image removed before the thread starts, so
                    // a second click cannot start another load. The loading indicator takes the
                    // picture's place.
                    lstSnapList.Enabled = false;
                    picBoxSnap.Image = null;
                    loadSnapImage.Active = true;
                    loadSnapImage.Visible = true;
                    picBoxSnap.Visible = false;

                    // Buttons stay off while the image loads, even though a row is selected.
                    SetControlState(LandDataType.Snapshot, false);

                    Thread th = new Thread(new ParameterizedThreadStart(RefreshSnapData));
                    // The worker thread gets the UI culture of the caller, so any resource strings
                    // it reads match the window's language.
                    th.CurrentUICulture = CultureInfo.CurrentUICulture;
                    th.Name = "RefreshSnapData";
                    // The row's Tag, a SnapShotFileInfo, is passed to RefreshSnapData as the
                    // thread's parameter.
                    th.Start(lstSnapList.SelectedItems[0].Tag);
                }
            }
            catch (Exception ex)
            {
                // Only when setting up or starting the thread fails is the list turned back on
                // here.
                lstSnapList.Enabled = true;
                LogWrapper.Exception(ex);
            }
        }

        private void lstSnapList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Enables or disables the snapshot buttons to match selection. The
            // SelectedIndexChanged handler also calls SetControlState for this list, with false.
            SetControlState(LandDataType.Snapshot, e.IsSelected);
        }

        private void btnRefreshTask_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog is built with the DPC2 instrument dictionary the first time only.
                // Later clicks reopen the same instance.
                if (TaskQueryCommon == null)
                {
                    TaskQueryCommon = new TaskQueryCommon(InstrumentCategorys.dicDPC2Instruments);
                }

                // The task folders are reloaded only when the dialog closes with OK. Cancel leaves
                // the view unchanged.
                if (TaskQueryCommon.ShowDialog() == DialogResult.OK)
                {
                    RefreshTaskDirectory();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Deletes one task, identified to the device by its header ID as a string. Nothing happens
        /// unless the user confirms and a row is selected.
        /// </summary>
        private void btnDeleteTask_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(Resource.iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes && lstTaskList.SelectedIndices.Count > 0)
            {
                try
                {
                    lstTaskList.Enabled = false;
                    DITTaskHeader dataLoggerFileInfo = (DITTaskHeader)lstTaskList.SelectedItems[0].Tag;
                    // On success the task list is reloaded and the buttons reset. On failure only
                    // a warning is shown, and the list keeps Enabled = false within this handler.
                    if (InstrumentInstance.DeleteTask(dataLoggerFileInfo.ID.ToString()))
                    {
                        RefreshTaskInfo();
                        SetControlState(LandDataType.Task, false);
                    }
                    else
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Failed"), Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Removes every task on the device with one call, whatever folder is selected in the tree.
        /// </summary>
        private void btnDeleteAllTask_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show(Resource.iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    lstTaskList.Enabled = false;
                    // SelectedNode is null when no folder is selected; the group is then null,
                    // which does not stop the delete. With no folder there is nothing to reload,
                    // so only the task list is enabled again.
                    DITGroup selectedGroup = tvTaskFolders.SelectedNode == null ? null : tvTaskFolders.SelectedNode.Tag as DITGroup;
                    // On failure only the warning is shown, and the list stays disabled from the
                    // step above.
                    if (InstrumentInstance.DeleteTaskAll())
                    {
                        if (selectedGroup != null)
                            RefreshTaskInfo();
                        else
                            lstTaskList.Enabled = true;
                        SetControlState(LandDataType.Task, false);
                    }
                    else
                    {
                        MessageBox.Show(Resource.iResource.GetString("LogData_Delete_Failed"), Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
            }
        }
        #endregion
    }
}
