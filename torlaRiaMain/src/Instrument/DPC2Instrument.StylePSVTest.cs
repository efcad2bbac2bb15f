/*
 * Applies colour themes to the form's ribbon controls and drives the PSV test tab, which lists
 * test records stored on the connected DPC2 instrument, shows one record's data rows, deletes
 * records, and exports them to Excel or PDF. Loading is split between threads: RefreshPSVTestList
 * and lstPSVTestList_SelectedIndexChanged disable the controls and start a worker, and
 * GetPSVTestList and RefreshPSVTestData marshal results back through Invoke before re-enabling
 * them. Each list item's Tag holds its PSVTestFileInfo, which deletion, detail loading and exports
 * use. ExportPSVTestData fills a per-language workbook template; ExportAllPSV calls it once per
 * listed record.
 */
using torlaRia.Core.Global.GlobalVariable;
using torlaRia.helper;
using torlaRia.Main.Base;
using torlaRia.Main.Base.Diagnosis;
using torlaRia.Main.Helper;
using torlaRia.Main.Resource;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Devices.DPC2.Func;
using Selbera.Domain;
using Selbera.Domain.Bean;
using Selbera.Domain.DataProcessing;
using Selbera.NPOI.Excel;
using Application = System.Windows.Forms.Application;
using Directory = System.IO.Directory;
using File = System.IO.File;
using MessageBox = System.Windows.Forms.MessageBox;
using Path = System.IO.Path;

namespace torlaRia.Main.Instrument
{
    using DataConverter = Selbera.Domain.DataProcessing.DataConverter;

    /// <summary>
    /// Class DPC2Instrument.
    /// </summary>
    public partial class DPC2Instrument : Form
    {
        #region 导出
        /// <summary>
        /// Exports all tip.
        /// </summary>
        /// <param name="path">Path.</param>
        private void ExportAllTips(string path)
        {
            // Reports that an export of all records has finished, updates the status bar, and then
            // tries to open the target folder.
            MessageBox.Show(iResource.GetString("ExportAll_Successfully"), iResource.GetString("ExportAll_Information"), MessageBoxButtons.OK);
            toolStripStatusLabel1.Text = iResource.GetString("ExportAll_End");
            // The path climbs one level above the system directory to reach explorer.exe; Explorer
            // is started with the export folder as its argument only when that file is found,
            // otherwise the method ends after the message.
            if (File.Exists(Environment.SystemDirectory + @".\..\explorer.exe"))
            {
                Process.Start(Environment.SystemDirectory + @".\..\explorer.exe", path);
            }

        }
        #endregion

        #region 风格界面
        /// <summary>
        /// Sets the style.
        /// </summary>
        /// <param name="Name">The name.</param>
        public void SetStyle(string Name)
        {
            // Each theme sets the form's own BackColor and then gives SetBase a base RGB triple
            // and a halo colour, from which SetBase derives every ribbon colour. Only the Dark and
            // Nature cases go through this local; the other cases pass their halo colour directly.
            Color HaloColor = Color.White;
            // Matching is exact and case-sensitive; any other name, including null, falls through
            // to the default light-blue theme.
            switch (Name)
            {
                case "Dark":
                    {
                        BackColor = Color.FromArgb(88, 77, 69);
                        HaloColor = Color.FromArgb(200, 200, 200);
                        // The base (87, 61, 53) has HSL brightness (87 + 53) / 510 ≈ 0.27, so
                        // SetBase takes its dark branch and uses the lightened text colour (163,
                        // 132, 119).
                        SetBase(87, 61, 53, HaloColor);

                    }
                    break;
                case "Nature":
                    {
                        BackColor = Color.FromArgb(78, 127, 52);
                        HaloColor = Color.FromArgb(254, 209, 94);
                        SetBase(73, 118, 46, HaloColor);
                    }
                    break;
                case "Dawn":
                    {
                        BackColor = Color.FromArgb(177, 108, 45);
                        SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    }
                    break;
                case "Corn":
                    {
                        BackColor = Color.FromArgb(230, 193, 106);
                        // The base (225, 184, 100) has brightness (225 + 100) / 510 ≈ 0.64, so
                        // SetBase darkens the text to (129, 93, 14), and the tab strip background
                        // becomes (201, 176, 112).
                        SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));

                    }
                    break;
                case "Chocolate":
                    {
                        BackColor = Color.FromArgb(87, 54, 34);
                        SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));

                    }
                    break;
                case "Navy":
                    {
                        BackColor = Color.FromArgb(88, 121, 169);
                        SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));

                    }
                    break;
                case "Ice":
                    {
                        BackColor = Color.FromArgb(235, 243, 236);
                        SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));

                    }
                    break;
                case "Vanilla":
                    {
                        BackColor = Color.FromArgb(233, 243, 213);
                        SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));

                    }
                    break;
                case "Canela":
                    {
                        BackColor = Color.FromArgb(235, 226, 197);
                        SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));

                    }
                    break;
                case "Cake":
                    {
                        BackColor = Color.FromArgb(235, 213, 197);
                        SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));

                    }
                    break;
                default:
                    {
                        // The strip background SetBase derives from this base is (215 − 24, 227 −
                        // 8, 242 + 12) = (191, 219, 254), almost the same as the form colour set
                        // here.
                        BackColor = Color.FromArgb(191, 219, 255);
                        SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));

                    }
                    break;
            }
        }
        #endregion

        #region 用iUsbDevice.LineColor 改变界面
        /// <summary>
        /// Replaces the time T.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns>System.String.</returns>
        private string ReplaceTimeT(string time)
        {
            // Replaces every 'T' in the string with a space, which turns an ISO 8601 style
            // timestamp into a date and time separated by a space. Null or empty input is returned
            // as it came in.
            if (!string.IsNullOrEmpty(time))
            { return time.Replace("T", " "); }
            return time;
        }

        /// <summary>
        /// Sets the base.
        /// </summary>
        /// <param name="R">The r.</param>
        /// <param name="G">The g.</param>
        /// <param name="B">The b.</param>
        /// <param name="HaloColor">Color of the halo.</param>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            // Layout is suspended while many nested controls are recoloured. It is resumed with
            // false at the end, so no immediate layout pass is forced.
            SuspendLayout();
            // Only the direct children of panel1 are visited, and below them only the chain
            // TabPageSwitcher → TabStripPage → TabPanel → RibbonButton. Controls at other depths,
            // or of other types, keep their colours.
            foreach (Control C in panel1.Controls)
            {
                // The exact type comparison means that classes derived from TabStrip are skipped.
                // The same holds for every type check below.
                if (typeof(RibbonStyle.TabStrip) == C.GetType())
                {

                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)C).Renderer).HaloColor = HaloColor;
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)C).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    // Every tab in the strip gets a foreground colour that contrasts with the
                    // base.
                    for (int i = 0; i < ((RibbonStyle.TabStrip)C).Items.Count; i++)
                    {
                        RibbonStyle.Tab TBTemp = (RibbonStyle.Tab)((RibbonStyle.TabStrip)C).Items[i];
                        // GetBrightness is the HSL lightness (max + min) / 2 on a 0–1 scale. A
                        // base below 0.5 counts as dark, so the text is lightened; otherwise it is
                        // darkened.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            // Color.FromArgb throws when a component leaves 0–255, so a dark base
                            // with a large channel, such as R = 200 giving 276, falls back to
                            // near-white.
                            try { TBTemp.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); }
                            catch { TBTemp.ForeColor = Color.FromArgb(250, 250, 250); }
                        }
                        else
                        {
                            // For the Ice base (228, 234, 230) this gives (132, 143, 144). A light
                            // base with R below 96, G below 91 or B below 86 throws and falls back
                            // to near-black.
                            try { TBTemp.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); }
                            catch { TBTemp.ForeColor = Color.FromArgb(10, 10, 10); }

                        }

                    }
                    // Unlike the text colours, this call is not guarded. A base with R below 24, G
                    // below 8 or B above 243 makes FromArgb throw out of SetBase before
                    // ResumeLayout runs; every built-in theme stays inside that range.
                    C.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                if (typeof(RibbonStyle.TabPageSwitcher) == C.GetType())
                {

                    // The page switcher gets the same shifted background as the tab strip, so the
                    // two areas match.
                    C.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control C1 in C.Controls)
                    {
                        // Pages use the base triple unchanged, for both the normal and the "on"
                        // state.
                        if (typeof(RibbonStyle.TabStripPage) == C1.GetType())
                        {


                            ((RibbonStyle.TabStripPage)C1).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonStyle.TabStripPage)C1).BaseColorOn = Color.FromArgb(R, G, B);
                            foreach (Control C2 in C1.Controls)
                            {
                                // Panels follow the same brightness rule for their text as the
                                // tabs do.
                                if (typeof(RibbonStyle.TabPanel) == C2.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try { C2.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); }
                                        catch { C2.ForeColor = Color.FromArgb(250, 250, 250); }
                                    }
                                    else
                                    {
                                        try { C2.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); }
                                        catch { C2.ForeColor = Color.FromArgb(10, 10, 10); }

                                    }

                                    ((RibbonStyle.TabPanel)C2).BaseColor = Color.FromArgb(R, G, B);
                                    ((RibbonStyle.TabPanel)C2).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    // Ribbon buttons get the base as their InfoColor and the same
                                    // contrast rule for their text.
                                    foreach (Control C3 in C2.Controls)
                                    {
                                        if (typeof(RibbonStyle.RibbonButton) == C3.GetType())
                                        {
                                            ((RibbonStyle.RibbonButton)C3).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonStyle.RibbonButton btn = ((RibbonStyle.RibbonButton)C3);
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try { btn.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); }
                                                catch { btn.ForeColor = Color.FromArgb(250, 250, 250); }
                                            }
                                            else
                                            {
                                                try { btn.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); }
                                                catch { btn.ForeColor = Color.FromArgb(10, 10, 10); }

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // This pairs with the SuspendLayout call above; it is skipped only if an unguarded
            // FromArgb call throws first.
            ResumeLayout(false);

        }
        #endregion


        #region ---------------------------[PSV Test]---------------------------------------
        /// <summary>
        /// Tabs the change.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void TabChange(object sender, System.EventArgs e)
        {
            // Clears the form's shared IsContinueReading flag on every tab change, so any reading
            // that checks the flag sees that it should stop.
            IsContinueReading = false;
        }

        /// <summary>
        /// Handles the Click event of the btnRefreshPSVTest control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnRefreshPSVTest_Click(object sender, EventArgs e)
        {
            // Only errors raised before the worker thread starts land here; GetPSVTestList handles
            // its own failures.
            try
            {
                RefreshPSVTestList();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Refreshes the PSV test list.
        /// </summary>
        private void RefreshPSVTestList()
        {
            // The tab is disabled and the loading indicator is shown until GetPSVTestList
            // finishes. Each of that method's exit paths, whether no records, success or an
            // exception, restores these controls.
            tabPSVTest.Enabled = false;
            lstPSVTestList.Items.Clear();
            lstPSVTestData.Items.Clear();
            lstPSVTestList.Visible = false;
            loadPSVTestInfo.Visible = true;
            loadPSVTestInfo.Active = true;
            // The device is read on a separate thread so the UI stays responsive.
            new Thread(delegate () { GetPSVTestList(); }).Start();
        }

        /// <summary>
        /// Gets the PSV test list.
        /// </summary>
        private void GetPSVTestList()
        {
            try
            {
                List<ListViewItem> lstPSVTestInfos = new List<ListViewItem>();

                // Only the record count is read on the worker thread; the record details are read
                // later inside the Invoke block.
                int psvTestCount = InstrumentInstance.GetFileCount((Selbera.Comm.Devices.DPC2.DataManagerType.PSVTest));

                // A count of zero or less restores the controls and returns. The list stays empty,
                // with its previous columns, because RefreshPSVTestList already cleared its items.
                if (psvTestCount < 1)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        loadPSVTestInfo.Visible = false;
                        loadPSVTestInfo.Active = false;
                        lstPSVTestList.Enabled = true;
                        lstPSVTestList.Visible = true;
                        this.tabPSVTest.Visible = true;
                        this.tabPSVTest.Enabled = true;
                    }));
                    return;
                }
                // Everything below runs on the UI thread, including the GetPSVTestInfos device
                // read, and Invoke blocks the worker until it finishes.
                this.Invoke(new MethodInvoker(() =>
                    {
                        //Add list and data.
                        List<PSVTestFileInfo> dataInfos = InstrumentInstance.GetPSVTestInfos(0, psvTestCount);
                        int Index = 0;
                        foreach (var item in dataInfos)
                        {
                            // The record stores its unit as a string; it is converted to an
                            // integer id and parsed into a Unit, whose Symbol is appended to the
                            // maximum pressure.
                            Unit calUnit = Unit.Parse(DataConverter.ICStringToInt32(item.UnitID));

                            double testTime = 0;

                            // If TryParse fails, testTime stays 0 and the time column shows
                            // "00:00:00".
                            double.TryParse(item.TestTimeSeconds, out testTime);
                            string formatTime = SecondToHMS(testTime);

                            // The eleven cells must stay in the same order as the eleven columns
                            // added below. The maximum pressure is shown with four decimals
                            // followed by the unit symbol.
                            ListViewItem lvi = new ListViewItem(new[] { string.Format("{0}", Index + 1), item.Name, item.Sn, item.Operator, item.Model, formatTime,
                                                                        item.ActualCount, ReplaceTimeT(item.StartPTime), Selbera.Domain.DataProcessing.DataConverter.ICStringToDouble(item.MaxP).ToString("F4")+calUnit.Symbol, ReplaceTimeT(item.MaxPTime), item.TestNotes });
                            // The Tag keeps the record so that delete, detail loading and export
                            // can get its Guid and fields back.
                            lvi.Tag = item;
                            lstPSVTestInfos.Add(lvi);
                            Index++;
                        }
                        // ListView.Clear removes the columns as well as the items, so the headers
                        // are rebuilt on every refresh.
                        lstPSVTestList.Clear();
                        //Add columns
                        lstPSVTestList.Columns.Clear();
                        lstPSVTestList.Columns.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                        lstPSVTestList.Columns.Add(iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                        lstPSVTestList.Columns.Add(iResource.GetString("XLH"), 150, HorizontalAlignment.Center);
                        lstPSVTestList.Columns.Add(iResource.GetString("Operator"), 150, HorizontalAlignment.Center);
                        lstPSVTestList.Columns.Add(iResource.GetString("Model"), 150, HorizontalAlignment.Center);
                        lstPSVTestList.Columns.Add(iResource.GetString("TestTimeSeconds"), 150, HorizontalAlignment.Center);
                        lstPSVTestList.Columns.Add(iResource.GetString("ActualCount"), 150, HorizontalAlignment.Center);
                        lstPSVTestList.Columns.Add(iResource.GetString("StartPTime"), 150, HorizontalAlignment.Center);
                        lstPSVTestList.Columns.Add(iResource.GetString("MaxP"), 150, HorizontalAlignment.Center);
                        lstPSVTestList.Columns.Add(iResource.GetString("MaxPTime"), 150, HorizontalAlignment.Center);
                        lstPSVTestList.Columns.Add(iResource.GetString("Note"), 150, HorizontalAlignment.Center);
                        //Set items to listview.
                        foreach (ListViewItem item in lstPSVTestInfos)
                        {
                            lstPSVTestList.Items.Add(item);
                        }
                        // The delete and export buttons follow the current selection. Freshly
                        // added items are not selected, so the buttons normally end up disabled.
                        if (lstPSVTestList.Items.Count > 0)
                        {
                            SetControlState(LandDataType.PSVTest, lstPSVTestList.SelectedItems.Count > 0);
                        }
                        else
                        {
                            SetControlState(LandDataType.PSVTest, false);
                        }
                        loadPSVTestInfo.Visible = false;
                        loadPSVTestInfo.Active = false;
                        lstPSVTestList.Enabled = true;
                        lstPSVTestList.Visible = true;
                        this.tabPSVTest.Visible = true;
                        this.tabPSVTest.Enabled = true;
                    }));
            }
            catch (Exception ex)
            {
                // On failure, the controls are restored and a warning box is shown from the UI
                // thread before the exception is logged.
                this.Invoke(new MethodInvoker(() =>
                    {
                        loadPSVTestInfo.Visible = false;
                        loadPSVTestInfo.Active = false;
                        lstPSVTestList.Enabled = true;
                        lstPSVTestList.Visible = true;
                        this.tabPSVTest.Visible = true;
                        this.tabPSVTest.Enabled = true;
                        MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }));
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnDelPSVTest control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnDelPSVTest_Click(object sender, EventArgs e)
        {
            // Nothing happens when the user answers No or when no row is selected. Only the first
            // selected row is deleted.
            DialogResult result = MessageBox.Show(iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);


            if (result == DialogResult.Yes && lstPSVTestList.SelectedIndices.Count > 0)
            {
                try
                {
                    lstPSVTestList.Enabled = false;
                    // The Tag set in GetPSVTestList supplies the record, whose Guid identifies the
                    // file on the device.
                    PSVTestFileInfo pSVTestFileInfo = (PSVTestFileInfo)lstPSVTestList.SelectedItems[0].Tag;

                    //Delete the selected test file by its guid
                    bool deleteResult = this.InstrumentInstance.DeleteFileByGuid(pSVTestFileInfo.Guid, Selbera.Comm.Devices.DPC2.DataManagerType.PSVTest);
                    // The device's boolean result picks between the success and failure messages;
                    // an exception skips both.
                    if (deleteResult)
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), @iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
                finally
                {
                    // This runs even after an exception. The refresh reloads the list and
                    // re-enables it through its worker thread, and the buttons stay disabled until
                    // a row is selected again.
                    RefreshPSVTestList();
                    SetControlState(LandDataType.PSVTest, false);

                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnDelAllPSVTest control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnDelAllPSVTest_Click(object sender, EventArgs e)
        {
            try
            {
                // Deleting all records needs its own confirmation, and every PSV test file on the
                // device is removed, not only the listed ones.
                DialogResult result = MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), "",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // The list is disabled during the delete. RefreshPSVTestList re-enables it
                    // once the reload has finished.
                    lstPSVTestList.Enabled = false;
                    //Delete all test files
                    bool deleteResult = this.InstrumentInstance.DeleteAllFiles(Selbera.Comm.Devices.DPC2.DataManagerType.PSVTest);
                    if (deleteResult)
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    //After delete import refresh 
                    RefreshPSVTestList();
                    // If an exception occurs, this refresh is skipped and the list stays disabled
                    // until the next refresh.
                    SetControlState(LandDataType.PSVTest, false);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Handles the ItemSelectionChanged event of the lstPSVTestList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ListViewItemSelectionChangedEventArgs" /> instance containing the event data.</param>
        private void lstPSVTestList_ItemSelectionChanged(object sender,
            ListViewItemSelectionChangedEventArgs e)
        {
            // This event fires for deselection too, so e.IsSelected turns the buttons on or off.
            // SelectedIndexChanged then disables them again while the record's data loads.
            SetControlState(LandDataType.PSVTest, e.IsSelected);
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the lstPSVTestList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void lstPSVTestList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // With no selection, the data table is simply emptied. When a row is selected, the
                // controls are disabled and a worker thread is started to load that record's data.
                if (lstPSVTestList.SelectedIndices.Count > 0)
                {
                    this.lstPSVTestData.Refresh();
                    this.lstPSVTestData.Visible = false;
                    this.loadPSVTestData.Visible = true;
                    this.loadPSVTestData.Active = true;
                    // The buttons stay disabled until RefreshPSVTestData re-enables them, which
                    // happens whether loading succeeds or fails.
                    SetControlState(torlaRia.Main.Base.LandDataType.PSVTest, false);
                    // Clear drops the old columns because RefreshPSVTestData adds a fresh set of
                    // columns for each record.
                    this.lstPSVTestData.Clear();
                    this.lstPSVTestData.Items.Clear();

                    //Show the loading while reading; the worker thread needs the current UI culture
                    Thread t_RefreshPSVTestData = new Thread(RefreshPSVTestData);
                    t_RefreshPSVTestData.CurrentUICulture = CultureInfo.CurrentUICulture;
                    t_RefreshPSVTestData.Name = "RefreshPSVTestData";
                    // The worker receives the row's PSVTestFileInfo as its object parameter.
                    t_RefreshPSVTestData.Start(lstPSVTestList.SelectedItems[0].Tag);
                }
                else
                {
                    lstPSVTestData.Items.Clear();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Refreshes the PSV test data.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void RefreshPSVTestData(object param)
        {
            try
            {
                PSVTestFileInfo dataInfo = (PSVTestFileInfo)param;

                // The record's data is read through DivideObtainData with the form's PackageCount
                // and a start of 0. The result is kept in the selectedPSVTestData field and also
                // in the table's Tag.
                selectedPSVTestData = this.DivideObtainData<PSVTestStruct>(dataInfo, this.PackageCount, 0);
                this.Invoke(new MethodInvoker(() =>
                {
                    // An index column comes first, followed by one column per header entry; a null
                    // header entry becomes an empty title.
                    lstPSVTestData.Columns.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    foreach (string item in selectedPSVTestData.PSVTestHeader)
                    {
                        lstPSVTestData.Columns.Add(item ?? "", 200, HorizontalAlignment.Center);
                    }
                    for (int i = 0; i < selectedPSVTestData.PSVTestDatas.Count; i++)
                    {
                        ListViewItem viewItem = new ListViewItem(new string[]{
                            string.Format("{0}", i + 1),selectedPSVTestData.PSVTestDatas[i].ChannelTime });
                        // Each row holds its index, the channel time and then the channel values
                        // as strings. Rows are not trimmed to the number of columns.
                        viewItem.SubItems.AddRange(selectedPSVTestData.PSVTestDatas[i].ChnnelDatas.ConvertAll(s => s.ToString()).ToArray());
                        lstPSVTestData.Items.Add(viewItem);
                    }
                    lstPSVTestData.Tag = selectedPSVTestData;
                    this.lstPSVTestData.Visible = true;
                    this.loadPSVTestData.Visible = false;
                    this.loadPSVTestData.Active = false;
                    // The controls are re-enabled only after the rows are in place.
                    SetControlState(torlaRia.Main.Base.LandDataType.PSVTest, true);
                }));
            }
            catch (Exception ex)
            {
                // The form may be closed by now, so a failed Invoke is ignored.
                try
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.lstPSVTestData.Visible = true;
                        this.loadPSVTestData.Visible = false;
                        this.loadPSVTestData.Active = false;
                        // On failure, the controls are still re-enabled, and the data table keeps
                        // whatever had been added to it.
                        SetControlState(torlaRia.Main.Base.LandDataType.PSVTest, true);
                    }));
                }
                catch { }
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnExportPSVTest control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnExportPSVTest_Click(object sender, EventArgs e)
        {
            try
            {
                // The tab is locked while ExportCommon runs. The finally block unlocks it even if
                // the export throws.
                tabPSVTest.Enabled = false;
                lstPSVTestList.Enabled = false;
                // With no selected row, SelectedItems[0] throws; the catch logs the exception, and
                // nothing is exported.
                ExportCommon(DataManagerType.PSVTest, lstPSVTestList.SelectedItems[0]);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                tabPSVTest.Enabled = true;
                lstPSVTestList.Enabled = true;
            }
        }

        /// <summary>
        /// Exports the PSV test data.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="fileInfo">The file information.</param>
        /// <param name="psvFileData">The PSV file data.</param>
        private void ExportPSVTestData(string fileName, PSVTestFileInfo fileInfo, PSVTestStruct psvFileData)
        {
            //The template is taken from the folder of the configured language
            string language = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            // The template is read from StartupPath\<culture>\Templates\<runtime class name of the
            // instrument>\PSVTest.xls, so each language and each instrument class needs its own
            // copy.
            string path = Application.StartupPath + "\\" + language + "\\Templates\\" + InstrumentInstance.GetType().Name + "\\PSVTest.xls";

            //Leading in data.
            const int offsetRow = 1;
            // The instrument details go into the first offset column, rows offsetRow to offsetRow
            // + 4. The record fields go two columns further right, rows offsetRow to offsetRow +
            // 14, all on the BaseInfo sheet.
            const int offsetCol = 1;
            iNPOIExcelApplication excel = new iNPOIExcelApplication(path);
            //The basic information of the instrument.
            List<NPOIValue> list = new List<NPOIValue>();
            list.Add(new NPOIValue(offsetRow + 0, offsetCol, this.InstrumentInstance.Model));
            list.Add(new NPOIValue(offsetRow + 1, offsetCol, this.InstrumentInstance.SerialNumber));
            list.Add(new NPOIValue(offsetRow + 2, offsetCol, "/"));
            list.Add(new NPOIValue(offsetRow + 3, offsetCol, this.InstrumentInstance.Version.ToString()));
            list.Add(new NPOIValue(offsetRow + 4, offsetCol, this.InstrumentInstance.CustomName));
            Unit calUnit = Unit.Parse(DataConverter.ICStringToInt32(fileInfo.UnitID));

            double testTime = 0;

            // The test time is formatted the same way as in the list: an unparsable value becomes
            // "00:00:00".
            double.TryParse(fileInfo.TestTimeSeconds, out testTime);
            string formatTime = SecondToHMS(testTime);


            list.Add(new NPOIValue(offsetRow + 0, offsetCol + 2, fileInfo.Guid));
            list.Add(new NPOIValue(offsetRow + 1, offsetCol + 2, fileInfo.Name));
            list.Add(new NPOIValue(offsetRow + 2, offsetCol + 2, fileInfo.Operator));
            list.Add(new NPOIValue(offsetRow + 3, offsetCol + 2, fileInfo.Model));
            list.Add(new NPOIValue(offsetRow + 4, offsetCol + 2, fileInfo.Sn));
            list.Add(new NPOIValue(offsetRow + 5, offsetCol + 2, fileInfo.TestNotes));
            list.Add(new NPOIValue(offsetRow + 6, offsetCol + 2, formatTime));
            list.Add(new NPOIValue(offsetRow + 7, offsetCol + 2, calUnit));
            list.Add(new NPOIValue(offsetRow + 8, offsetCol + 2, fileInfo.PType));
            list.Add(new NPOIValue(offsetRow + 9, offsetCol + 2, fileInfo.Decimals));
            list.Add(new NPOIValue(offsetRow + 10, offsetCol + 2, fileInfo.ActualCount));
            list.Add(new NPOIValue(offsetRow + 11, offsetCol + 2, ReplaceTimeT(fileInfo.StartPTime)));
            // The maximum pressure gets the same four-decimal text plus unit symbol that the list
            // shows.
            list.Add(new NPOIValue(offsetRow + 12, offsetCol + 2, Selbera.Domain.DataProcessing.DataConverter.ICStringToDouble(fileInfo.MaxP).ToString("F4") + calUnit.Symbol));
            list.Add(new NPOIValue(offsetRow + 13, offsetCol + 2, ReplaceTimeT(fileInfo.MaxPTime)));
            list.Add(new NPOIValue(offsetRow + 14, offsetCol + 2, fileInfo.DecimalSymbolIndex));
            excel.SetDataByLocation(list, "BaseInfo");
            // In each Certificate sheet, the header goes on row 14 and the data starts on the row
            // below it.
            int startRowIndex = 14;
            //Clibration data point.
            ListView.ColumnHeaderCollection clibrationCols = new ListView().Columns;
            List<ListViewItem> clibrationItems = new List<ListViewItem>();
            // The header is rebuilt from the record itself, so each export gets the header of its
            // own record, whether or not it is open. The columns are added to a separate list's
            // collection.
            if (clibrationCols == null || clibrationCols.Count == 0)
            {
                clibrationCols.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                foreach (string item in psvFileData.PSVTestHeader)
                {
                    clibrationCols.Add(item ?? "", 200, HorizontalAlignment.Center);
                }
            }
            // Each row matches the on-screen table: its index, the channel time, and then one cell
            // per channel value.
            for (int i = 0; i < psvFileData.PSVTestDatas.Count; i++)
            {
                ListViewItem viewItem = new ListViewItem(new[] { string.Format("{0}", i + 1), psvFileData.PSVTestDatas[i].ChannelTime });
                viewItem.SubItems.AddRange(psvFileData.PSVTestDatas[i].ChnnelDatas.ConvertAll(s => s.ToString()).ToArray());
                clibrationItems.Add(viewItem);
            }
            //Write the datahead.
            List<NPOIValue> datahead = new List<NPOIValue>();
            // The header is written before any sheet is copied, so every copy carries the header
            // row too.
            for (int i = 0; i < clibrationCols.Count; i++)
            {
                datahead.Add(new NPOIValue(startRowIndex, i, clibrationCols[i].Text));
            }
            excel.SetDataByLocation(datahead, "Certificate");
            //clone Certificate sheets  if bigger than the 65500 length of excel sheet
            double count = Math.Ceiling(clibrationItems.Count * 1.0 / SHEETNUMBER);
            for (int i = 1; i < count; i++)
            {
                excel.CopySheet("Certificate", string.Format("Certificate{0}", i));
            }
            //write the data list
            List<List<string>> PointValues = new List<List<string>>();
            // Only as many cells as there are header columns are taken from each row; extra
            // channel values are dropped. A row with fewer sub items than that makes SubItems[j]
            // throw.
            for (int i = 0; i < clibrationItems.Count; i++)
            {
                List<string> cln = new List<string>();
                for (int j = 0; j < clibrationCols.Count; j++)
                {
                    cln.Add(clibrationItems[i].SubItems[j].Text);
                }
                PointValues.Add(cln);
            }

            // skipCount marks the end of the current chunk, and dataIndex marks its start.
            int skipCount = SHEETNUMBER;//big than 65500 data clone sheet to write

            List<List<List<string>>> data65000 = new List<List<List<string>>>();
            //decide to clone sheet and how much sheet to clone
            for (int dataIndex = 0; dataIndex < PointValues.Count; dataIndex = dataIndex + SHEETNUMBER)
            {
                // Take followed by Skip slices rows [dataIndex, skipCount). For 2 × SHEETNUMBER +
                // 10 rows, the chunks are rows 0 to S − 1, rows S to 2S − 1, and finally the last
                // 10 rows, where S is SHEETNUMBER.
                List<List<string>> sheetList = PointValues.Take(skipCount).Skip(dataIndex).ToList();
                // The end moves forward by one sheet's worth of rows but is capped at the total,
                // so the last chunk holds only the remainder.
                skipCount = (skipCount + SHEETNUMBER < PointValues.Count) ? (skipCount + SHEETNUMBER) : PointValues.Count;
                data65000.Add(sheetList);
            }
            //write data to excal
            for (int h = 0; h < data65000.Count; h++)
            {
                List<NPOIValue> datavalues = new List<NPOIValue>();

                List<List<string>> values = data65000[h] as List<List<string>>;
                for (int i = 0; i < values.Count; i++)
                {
                    List<string> cln = values[i];
                    for (int j = 0; j < cln.Count; j++)
                    {
                        // Every sheet restarts at the row just below its header, so chunk h fills
                        // its own sheet from the same starting row.
                        datavalues.Add(new NPOIValue(startRowIndex + 1 + i, j, cln[j]));
                    }
                }
                //dataorign Written to the Certificate sheet
                if (h == 0)
                {
                    excel.SetDataByLocation(datavalues, "Certificate");
                }
                //First cloned sheet to Certificat1,so sheetindex=h
                else
                { excel.SetDataByLocation(datavalues, string.Format("Certificate{0}", h)); }

            }
            //Judge whether the expected format of the exported document is PDF or EXCEL
            if (Path.GetExtension(fileName).Equals(".pdf"))
            {
                // For a PDF, the workbook is first written as an .xls with the same path and name,
                // then converted, and the intermediate file is deleted afterwards. The extension
                // check above is case-sensitive, so only a lower-case .pdf takes this branch.
                string xlsPath = Path.ChangeExtension(fileName, "xls");

                // The print area is adjusted only here, before the PDF conversion.
                excel.AdjustPrintArea();
                excel.WriteToFile(xlsPath);
                Base.ExportHelper.XLSConvertToPDF(xlsPath, fileName);
                Thread.Sleep(100);
                // Once the intermediate .xls is deleted, only the PDF is left at the target path.
                File.Delete(xlsPath);
            }
            else
            {
                // In the Excel case, the workbook is written directly to the chosen file name.
                excel.WriteToFile(fileName);

            }
        }
        /// <summary>
        /// Handles the Click event of the btnExportAllPSVTest control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnExportAllPSVTest_Click(object sender, EventArgs e)
        {
            try
            {
                tabPSVTest.Enabled = false;
                lstPSVTestList.Enabled = false;
                // Controls are locked for the duration of the call and unlocked in finally, just
                // as for a single export.
                ExportAllCommon(DataManagerType.PSVTest, false);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                tabPSVTest.Enabled = true;
                lstPSVTestList.Enabled = true;
            }
        }

        /// <summary>
        /// Exports all PSV.
        /// </summary>
        /// <param name="IsExportAsPDF">if set to <c>true</c> [is export as PDF].</param>
        /// <param name="folderPath">The folder path.</param>
        private void ExportAllPSV(bool IsExportAsPDF, string folderPath)
        {
            try
            {
                // Only the records currently shown in the list are exported, each through its
                // item's Tag. Each record's data is read again from the instrument instead of
                // reusing selectedPSVTestData.
                for (int i = 0; i < lstPSVTestList.Items.Count; i++)
                {
                    PSVTestFileInfo fileInfo = (PSVTestFileInfo)lstPSVTestList.Items[i].Tag;
                    PSVTestStruct psvData = this.InstrumentInstance.GetPSVTestStruct(fileInfo);
                    // DateTime.Now is formatted with the current culture and can contain
                    // characters that file names do not allow, such as ':'. The next line passes
                    // the name through ReplaceInvalidFileChars with "_".
                    string name = string.Format("{0}_{1}_{2}",
                        InstrumentInstance.CustomName, fileInfo.Name, DateTime.Now);
                    string exportName = UtilitiesHelper.ReplaceInvalidFileChars(name, "_");
                    //check and change conflict file name with date
                    exportName = UtilitiesHelper.ChangeConflictFileName(exportName, folderPath);
                    // The flag only chooses the extension; ExportPSVTestData chooses the output
                    // format from that extension.
                    if (IsExportAsPDF)
                    {
                        name = folderPath + @"\" + exportName + ".pdf";
                    }
                    else
                    {
                        name = folderPath + @"\" + exportName + ".xls";
                    }
                    ExportPSVTestData(name, fileInfo, psvData);
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown, so the first failure stops the remaining
                // exports. Files already written stay on disk.
                LogWrapper.Exception(ex);
                throw;
            }
        }
        /// <summary>
        /// Seconds to HMS.
        /// </summary>
        /// <param name="duration">The duration.</param>
        /// <returns>System.String.</returns>
        private string SecondToHMS(double duration)
        {
            // Convert.ToInt32 rounds to the nearest integer, with ties going to the even number,
            // so 2.5 becomes 2.
            TimeSpan ts = new TimeSpan(0, 0, Convert.ToInt32(duration));
            // TotalHours is used so that hours do not wrap at 24; for example, 90000 seconds gives
            // "25:00:00".
            int hours = (int)ts.TotalHours;
            string tm = "";
            if (hours > 0)
            {
                // For example, 3725 seconds is 1 h 2 min 5 s, which gives "01:02:05".
                tm = string.Format("{0:00}", hours) + ":" + string.Format("{0:00}", ts.Minutes) + ":" + string.Format("{0:00}", ts.Seconds);
            }
            if (hours == 0 && ts.Minutes > 0)
            {
                tm = "00:" + string.Format("{0:00}", ts.Minutes) + ":" + string.Format("{0:00}", ts.Seconds);
            }
            // Anything under a minute still uses the three-part format: 42 seconds gives
            // "00:00:42".
            if (hours == 0 && ts.Minutes == 0)
            {
                tm = "00:00:" + string.Format("{0:00}", ts.Seconds);
            }

            return tm;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only on an explicit Dispose, not
            // during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
