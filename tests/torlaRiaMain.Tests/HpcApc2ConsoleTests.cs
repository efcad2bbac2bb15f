/*
 * Exercises three consoles of the main program through CardConsole windows connected to the
 * simulator. The APC2 console gets the most tests: its task folder tree filled through the filter
 * dialog, the result views, deletes, Excel and CSV exports and breather-valve records. The HPC
 * console covers tasks, results and logger records, and the LANTAFEN console DAQ files recorded by
 * driving the scanner directly. Modal dialogs are answered by WindowHelpers.Answer in the order
 * they appear, private handlers are called by name, and tests that need templates run through
 * ProgramFolder.Run. The remaining tests feed hand-built gauges, points and contact lists to
 * TErrorCalculation and the console's helpers and check figures worked out from those inputs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.LANTAFEN;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Error;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Devices.LANTAFEN;
using Selbera.Tests;
using torlaRia.Main;
using torlaRia.Main.Base;
using torlaRia.Main.Instrument;
using torlaRia.Main.Instrument.iInstrumentApp;
using torlaRia.Main.Instrument.iInstrumentApp._811A;
using torlaRia.Main.Instrument.iInstrumentApp._811A.Calculation;
using Xunit;

namespace torlaRiaMain.Tests
{
    /// <summary>
    /// The 811A (APC2) console's jobs through iAPCA and apcaInstrument against the simulator (task folders and
    /// results through the refresh filter, a result's view, delete, delete all, the exports from the category's
    /// template, the breather-valve tab, the result CSV), the HPC console's (tasks, results, data logger) and the
    /// LANTAFEN console's (DAQ records); and the 811A calculations the views rest on.
    /// </summary>
    public class HpcApc2ConsoleTests
    {
        /// <summary>The filter the console's Refresh opens, filled in: the checked categories, the latest n.</summary>
        private static Action<Form> Filter(string[] categories, int latest)
        {
            // Returns the filler that Answer applies to the filter dialog before pressing OK: null
            // categories checks every entry, and a latest of 0 unchecks cbLatest and leaves the
            // count untouched.
            return dialog =>
            {
                // The dialog must hold exactly one CheckedListBox, or Single fails the test.
                CheckedListBox types = WindowHelpers.All(dialog).OfType<CheckedListBox>().Single();
                for (int i = 0; i < types.Items.Count; i++)
                    types.SetItemChecked(i, categories == null || categories.Contains((string)types.Items[i]));
                WindowHelpers.All(dialog).OfType<CheckBox>().Single(c => c.Name == "cbLatest").Checked = latest > 0;
                if (latest > 0)
                    WindowHelpers.All(dialog).OfType<NumericUpDown>().Single().Value = latest;
            };
        }

        /// <summary>
        /// Clicks the tree's refresh, lets Filter fill the dialog, presses OK, then pumps until the
        /// tree is visible with its single root node.
        /// </summary>
        private static TreeView Refresh(CardConsole<apcaInstrument> apc2, string[] categories, int latest)
        {
            TreeView tree = apc2.Find<TreeView>("tvTasks");
            WindowHelpers.Answer(() => apc2.Click("btnTaskRefresh_Click"), "OK", Filter(categories, latest));
            WindowHelpers.Pump(() => tree.Visible && tree.Nodes.Count == 1);
            return tree;
        }

        /// <summary>
        /// Depth-first search: a node's own text is tested before its children, so the first match
        /// in tree order is returned, or null when nothing matches.
        /// </summary>
        private static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text == text)
                    return node;
                TreeNode found = Node(node.Nodes, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Texts of a node's direct children only, in tree order.
        /// </summary>
        private static string[] Children(TreeNode node)
        {
            return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void RefreshThroughTheFilterBuildsTheFolderTreeOfTheChosenCategoriesAndLatestResults()
        {
            using (CardConsole<apcaInstrument> apc2 = new CardConsole<apcaInstrument>("apc2"))
            {
                // The valve opening meter's category shares no name with another family's (its template and filter
                // entry are named ValveOpeningMeter).
                TreeView tree = Refresh(apc2, new[] { "PressureSwitch", "ValveOpeningMeter" }, 0);
                TreeNode root = tree.Nodes[0];
                // The count in the root's text matches its children: three folders here, and four
                // after the second refresh adds the I/I converter.
                Assert.Equal("APC2-2000(3)", root.Text);
                Assert.Equal(new[] { "Line A", "Line B", "Workshop" }, Children(root));
                // A folder stays in the tree even when none of its tasks matched the chosen
                // categories.
                Assert.Empty(Node(tree.Nodes, "Line A").Nodes);
                Assert.Equal(new[] { "Pressure switch", "Valve opening meter" }, Children(Node(tree.Nodes, "Workshop")));
                // The node's Tag is the task header, whose ResultInfos holds the results the
                // filter kept, here both of the pressure switch's.
                Assert.Equal(2, ((TaskInfoHeader)Node(tree.Nodes, "Pressure switch").Tag).ResultInfos.Count);

                // The latest three results of all: the transducer's two and the I/I converter's as-left, which sits
                // in no folder.
                tree = Refresh(apc2, null, 3);
                Assert.Equal("APC2-2000(4)", tree.Nodes[0].Text);
                Assert.Equal(new[] { "I/I converter", "Line A", "Line B", "Workshop" }, Children(tree.Nodes[0]));
                Assert.Equal(new[] { "Transducer" }, Children(Node(tree.Nodes, "Line B")));
                // Only its as-left result is among the latest three, so that is all its header
                // carries.
                Assert.Equal(new[] { "AsLeft" }, ((TaskInfoHeader)Node(tree.Nodes, "I/I converter").Tag).ResultInfos.Select(r => r.ResutlType));

                // The context menu's refresh of the root, with that task outside any folder, ends without an exception
                // and fills its folders again; that of a task, its folder.
                tree.SelectedNode = tree.Nodes[0];
                // RefreshTasks with the root selected rebuilds every folder; the tab panel being
                // enabled afterwards shows that the refresh ran to its end.
                apc2.Call("RefreshTasks", apc2.Window);
                Assert.True(apc2.Find<Control>("tabPanelTask").Enabled);
                Assert.Equal(new[] { "Transducer" }, Children(Node(tree.Nodes, "Line B")));
                tree.SelectedNode = Node(tree.Nodes, "Transducer");
                // The same menu item with a task selected refreshes only that task's folder, which
                // still holds its one transducer.
                apc2.Click("refreshToolStripMenuItem_Click");
                Assert.Equal(new[] { "Transducer" }, Children(Node(tree.Nodes, "Line B")));
            }
        }

        [Fact]
        public void ATaskShowsItsFirstResultWithTheErrorsOfItsPointsAndTheDeletesReachTheDevice()
        {
            using (CardConsole<apcaInstrument> apc2 = new CardConsole<apcaInstrument>("apc2"))
            {
                // No category filter and no latest limit: the whole tree.
                TreeView tree = Refresh(apc2, null, 0);
                ListView data = apc2.Find<ListView>("lstTaskDataResult");
                // Selecting a node loads its first result into the labels and the data list before
                // the next line runs, with no wait.
                tree.SelectedNode = Node(tree.Nodes, "Transmitter");
                Assert.Equal("Transmitter", apc2.Find<Label>("lblData1").Text);
                // Ranges are shown as (lower~upper) followed by the unit, for input and output.
                Assert.Equal("(0~1000)kPa", apc2.Find<Label>("lblData8").Text);
                Assert.Equal("(4~20)mA", apc2.Find<Label>("lblData9").Text);
                // As found, drifted: off by 1.6 x 0.032 mA x (0.5 x the fraction of span - 0.2, + 0.4 on the way down).
                ListViewItem[] rows = data.Items.Cast<ListViewItem>().ToArray();
                Assert.Equal(10, rows.Length);
                // Row 0, zero going up: output 3.99, error -0.01, and -0.01 / 16 = -0.0625 %,
                // shown as -0.06.
                Assert.Equal(new[] { "01", "0", "0", "3.99", "-0.01", "-0.06" }, WindowHelpers.Texts(rows[0]));
                // Row 5, full scale going down: output 20.036, error 0.036, and 0.036 / 16 = 0.225
                // %, shown rounded to 0.23.
                Assert.Equal(new[] { "06", "1000", "1000", "20.036", "0.036", "0.23" }, WindowHelpers.Texts(rows[5]));
                // The largest point error, 0.23 %, appears again as the result's maximum.
                Assert.Equal("0.23%", apc2.Find<Label>("lblData14").Text);
                Assert.Equal("0.13%", apc2.Find<Label>("lblData15").Text);

                // The tapping dial gauge's view (its tapped displacement over every point).
                tree.SelectedNode = Node(tree.Nodes, "Dial gauge (tapping)");
                // The tapping view also fills ten rows for this gauge.
                Assert.Equal(10, data.Items.Count);
                // The digital gauge's as-left result ran one way: no hysteresis, the zero error in slot 15.
                tree.SelectedNode = Node(tree.Nodes, "Digital gauge");
                // Index 1 picks the second result, and changing the index reloads the labels.
                apc2.Find<CheckedListBox>("clbTaskResults").SelectedIndex = 1;
                Assert.Equal("-0.02%", apc2.Find<Label>("lblData15").Text);

                // Delete: the checked result of the selected task, confirmed; Delete all: every result of the tree.
                tree.SelectedNode = Node(tree.Nodes, "Pressure switch");
                // Labels 13 and 14 carry two text fields of the switch's result, and label 15
                // stays empty for this category.
                Assert.Equal(new[] { "Plant", "Bench 2", "" }, new[] { 13, 14, 15 }.Select(n => apc2.Find<Label>("lblData" + n).Text));
                // Delete(false) removes the selected task's checked result: Yes confirms it and OK
                // closes the message that follows.
                WindowHelpers.Answer(() => apc2.Call("Delete", false), "Yes", "OK");
                APC2Device device = ((iAPCA)apc2.Instrument).DeviceInstance;
                // The device held 20 results, as the export test's 20 loads show, so one delete
                // leaves 19.
                Assert.Equal(19, device.GetAllTaskResultCount().Result);
                Assert.Single(((TaskInfoHeader)tree.SelectedNode.Tag).ResultInfos);
                // Delete(true) removes every result in the tree, bringing the device down to 0.
                WindowHelpers.Answer(() => apc2.Call("Delete", true), "Yes", "OK");
                Assert.Equal(0, device.GetAllTaskResultCount().Result);
            }
            // Four set points, up and down: the process points' rows, each with its set point.
            using (CardConsole<apcaInstrument> apc2 = new CardConsole<apcaInstrument>("apc2", "points=4"))
            {
                // With four set points over 0 to 1000 the step is 1000 / 3 = 333.333, listed going
                // up and then going down.
                TaskInfoHeader transmitter = (TaskInfoHeader)Node(Refresh(apc2, null, 0).Nodes, "Transmitter").Tag;
                // SetPressureResultInfo fills the data list for the given header and result
                // without any tree selection.
                apc2.Call("SetPressureResultInfo", transmitter, transmitter.ResultInfos[0]);
                Assert.Equal(new[] { "0", "333.333", "666.667", "1000", "1000", "666.667", "333.333", "0" },
                    apc2.Find<ListView>("lstTaskDataResult").Items.Cast<ListViewItem>().Select(r => r.SubItems[1].Text));
            }
        }

        /// <summary>The exports fill the category's template from the program's folder: its name, with -Tapping
        /// when the result was tapped and -Contact when the gauge's contacts were tested.</summary>
        [Fact]
        public void EachResultIsExportedIntoItsCategorysTemplate()
        {
            // Runs the export checks inside the program folder, where the category templates are
            // found.
            ProgramFolder.Run(typeof(HpcApc2ConsoleTests), nameof(ExportsInTheProgramFolder));
        }

        private static void ExportsInTheProgramFolder()
        {
            using (CardConsole<apcaInstrument> apc2 = new CardConsole<apcaInstrument>("apc2"))
            {
                TreeView tree = Refresh(apc2, null, 0);
                // Export all writes into this folder, which is created first.
                string folder = apc2.File("all");
                Directory.CreateDirectory(folder);
                // Export all with Excel chosen: a folder a tree folder, a file a result.
                typeof(apcaInstrument).GetField("suffixName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(apc2.Window, ".xls");
                // Each result loaded (and so exported) once: a load shows the task's name.
                Label name = apc2.Find<Label>("lblData1");
                // Counts loads: each result shown puts its task name in lblData1, while a change
                // to the "-----" placeholder is not counted.
                int loads = 0;
                name.TextChanged += (s, e) => loads += name.Text == "-----" ? 0 : 1;
                // Walks the tree from the root, exporting each result into folder, with one
                // sub-folder for each tree folder.
                apc2.Call("RecursiveExportByTreeNode", tree.Nodes[0], folder);
                // 20 loads: each of the device's 20 results was exported exactly once.
                Assert.Equal(20, loads);
                // Read again on each call, so later checks see the directory of the most recent
                // save.
                Func<string> defaultDirectory = () => torlaRia.Main.Instrument.iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                Assert.True(Directory.Exists(defaultDirectory()));
                // Finds the one as-found workbook of a task anywhere below the folder; Single
                // fails if it is missing or appears twice.
                Func<string, IWorkbook> book = name => WindowHelpers.Workbook(Directory.GetFiles(folder, name + "_AsFound_*.xls", SearchOption.AllDirectories).Single());
                // Maps display names to template names. The tapping dial gauge and the contact
                // gauge get their -Tapping and -Contact variants, and □ stands where a slash from
                // the tree cannot go into a file name.
                Dictionary<string, string> templates = new Dictionary<string, string>()
                {
                    { "Dial gauge", "PressureDialGauge" }, { "Dial gauge (tapping)", "PressureDialGauge-Tapping" },
                    { "Digital gauge", "PressureDigitalGauge" }, { "Transmitter", "PressureTransmitter" },
                    { "Pressure switch", "PressureSwitch" }, { "I□P converter", "IPConverter" },
                    { "Valve opening meter", "ValveOpeningMeter" }, { "Contact gauge", "ElectricContactPressureGauge-Contact" },
                    { "I□I converter", "IIConverter" }, { "Transducer", "PressureTransducer" },
                };
                foreach (KeyValuePair<string, string> template in templates)
                {
                    IWorkbook exported = book(template.Key);
                    // The template's name sits in the first cell of AsResultReport, showing which
                    // template the export filled.
                    Assert.Equal(template.Value, exported.GetSheet("AsResultReport").GetRow(0).GetCell(0).StringCellValue);
                    // The UUT sheet gives the instrument name with the slash restored.
                    Assert.Equal(template.Key.Replace('□', '/'), exported.GetSheet("UUT").GetRow(1).GetCell(1).StringCellValue);
                }
                // One workbook per result: 20 in all.
                Assert.Equal(20, Directory.GetFiles(folder, "*.xls", SearchOption.AllDirectories).Length);
                // The dial gauges' own accuracy on their UUT sheets, not that of the I/I converter exported before them.
                Assert.Equal("Accuracy", book("Dial gauge").GetSheet("UUT").GetRow(5).GetCell(0).StringCellValue);
                // Each dial gauge shows its own accuracy, 1.6 % and 2.5 %, so a value carried over
                // from an earlier export would show up here.
                Assert.Equal(new[] { "1.6%", "2.5%" }, new[] { "Dial gauge", "Dial gauge (tapping)" }.Select(g => book(g).GetSheet("UUT").GetRow(5).GetCell(1).StringCellValue));
                Assert.NotNull(book("Contact gauge").GetSheet("ElectricContact"));
                Assert.Equal("Hysteresis (kPa)", book("Dial gauge").GetSheet("AsReport").GetRow(3).GetCell(0).StringCellValue);
                // The switch's cycles: its set point, then each cycle's opened and closed points.
                ISheet cycles = book("Pressure switch").GetSheet("AsResultData");
                // Row 1 of the switch's cycle sheet: set point 500, cycle 01, then that cycle's
                // 479.6 and 509.6.
                Assert.Equal(new[] { "500", "01", "479.6", "509.6" }, Enumerable.Range(0, 4).Select(c => cycles.GetRow(1).GetCell(c).ToString()));

                // Export of the selected task's checked result, saved where the dialog is told.
                tree.SelectedNode = Node(tree.Nodes, "Digital gauge");
                typeof(apcaInstrument).GetField("isOpen", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(apc2.Window, false);
                // Answer types the target path into the save dialog and presses Save.
                WindowHelpers.Answer(() => apc2.Call("ExportDataBySelectResult", tree.SelectedNode.Tag), "Save",
                    (Action<Form>)(dialog => WindowHelpers.FileName(dialog).Text = apc2.File("digital.xls")));
                Assert.Equal("PressureDigitalGauge", WindowHelpers.Workbook(apc2.File("digital.xls")).GetSheet("AsResultReport").GetRow(0).GetCell(0).StringCellValue);
                // The folder of the save becomes the profile's DefaultDirectory.
                Assert.Equal(Path.GetDirectoryName(apc2.File("digital.xls")), defaultDirectory());
                // Both results checked: one report (refused by the Aspose.Cells replacement without a licence); its folder is kept.
                string both = Directory.CreateDirectory(apc2.File("both")).FullName;
                CheckedListBox results = apc2.Find<CheckedListBox>("clbTaskResults");
                results.SetItemChecked(0, true);
                results.SetItemChecked(1, true);
                WindowHelpers.Answer(() => apc2.Call("ExportDataExportDataBySelectResult", tree.SelectedNode.Tag), "Save",
                    (Action<Form>)(dialog => WindowHelpers.FileName(dialog).Text = Path.Combine(both, "report.xlsx")));
                // DefaultDirectory follows this folder even though no report lands in it.
                Assert.Equal(both, defaultDirectory());

                // Export all (Excel) of the task into a folder where its as-found file cannot be written (a folder holds
                // that name): the failure is reported.
                string target = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "all-" + Guid.NewGuid().ToString("N"))).FullName;
                // A directory with the exact file name the as-found export will use blocks the
                // write of that file.
                Directory.CreateDirectory(Path.Combine(target, "Digital gauge_AsFound_20261203093000.xls"));
                string message = null;
                // The dialogs are answered in order: the folder picker with OK, then Yes and OK
                // for the next two, and last the message box, whose private msgbox_text is read.
                WindowHelpers.Answer(() => apc2.Click("btnTaskExportAll_Click"), "OK", WindowHelpers.PickFolder(target), "Yes", "OK",
                    (Action<Form>)(box => message = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box)));
                Assert.Equal("Export all failed", message);
                Directory.Delete(target, true);
            }
            // Export with two as-found results of the task checked: each saved where its dialog is told.
            using (CardConsole<apcaInstrument> apc2 = new CardConsole<apcaInstrument>("apc2", "found_runs=2"))
            {
                // This simulator gives the task two as-found results.
                TreeView tree = Refresh(apc2, null, 0);
                tree.SelectedNode = Node(tree.Nodes, "Digital gauge");
                CheckedListBox results = apc2.Find<CheckedListBox>("clbTaskResults");
                // Checks only the as-found results and unchecks the rest.
                for (int i = 0; i < results.Items.Count; i++)
                    results.SetItemChecked(i, ((ResultInfo)results.Items[i]).ResutlType == "AsFound");
                Func<string, Action<Form>> save = name => dialog => WindowHelpers.FileName(dialog).Text = apc2.File(name);
                // One save dialog opens for each checked result, answered in turn with found1 and
                // found2.
                WindowHelpers.Answer(() => apc2.Click("btnTaskExport_Click"), "Save", save("found1.xls"), "Save", save("found2.xls"));
                Assert.True(File.Exists(apc2.File("found1.xls")) && File.Exists(apc2.File("found2.xls")));
            }
        }

        /// <summary>The breather-valve tab: refresh lists the records and shows the first's points and figures; export
        /// all fills the template once a record (from the program's folder); delete and delete all reach the device.</summary>
        [Fact]
        public void BreatherValveRecordsAreShownExportedAndDeleted()
        {
            ProgramFolder.Run(typeof(HpcApc2ConsoleTests), nameof(BreatherValveInTheProgramFolder));
        }

        private static void BreatherValveInTheProgramFolder()
        {
            using (CardConsole<apcaInstrument> apc2 = new CardConsole<apcaInstrument>("apc2"))
            {
                ListView records = apc2.Find<ListView>("lstBreatherValveInfo");
                ListView data = apc2.Find<ListView>("lstBreatherValveData");
                apc2.Tab("tabBreatherValve");
                apc2.Click("btnBreatherRefresh_Click");
                // Each wait covers a step filled in after the click returns: two records, the
                // first record's nine data rows, then the list enabled again.
                WindowHelpers.Pump(() => records.Items.Count == 2);
                WindowHelpers.Pump(() => data.Items.Count == 9);
                WindowHelpers.Pump(() => records.Enabled);
                // BV-2 heads the list, so Valve 1 is row 1.
                Assert.Equal(new[] { "1", "BV-2", "Valve 2", "BV0002", "Li", "", "2026-12-02 09:30:00" }, WindowHelpers.Texts(records.Items[0]));
                Assert.Equal(new[] { "", "1", "-1.1", "1.1" }, WindowHelpers.Texts(data.Items[0]));
                // Rows 0 to 4 hold the readings, and row 5 holds their averages, -1.12 and 1.12.
                Assert.Equal(new[] { "", "Ave value", "-1.12", "1.12" }, WindowHelpers.Texts(data.Items[5]));

                string folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "breather-" + Guid.NewGuid().ToString("N"))).FullName;
                // The folder picker is answered with OK, and then the completion message with OK.
                WindowHelpers.Answer(() => apc2.Click("btnBreatherExportAll_Click"), "OK", WindowHelpers.PickFolder(folder), "OK");
                // Files are named after the valve; Valve 1's file is the one checked.
                string[] files = Directory.GetFiles(folder, "Valve 1_*.xls");
                ISheet baseInfo = WindowHelpers.Workbook(files.Single()).GetSheet("BaseInfo");
                Assert.Equal("Valve 1", baseInfo.GetRow(13).GetCell(1).StringCellValue);
                // Row 1 of BaseInfo holds five values in columns 1 to 5, from 1.0 up to 1.04.
                Assert.Equal(new[] { 1.0, 1.01, 1.02, 1.03, 1.04 }, Enumerable.Range(1, 5).Select(c => baseInfo.GetRow(1).GetCell(c).NumericCellValue));
                // Two workbooks, one for each record.
                Assert.Equal(2, Directory.GetFiles(folder, "*.xls").Length);
                Directory.Delete(folder, true);
                // With a company template that is no workbook (File > Import takes a .pdf too), export all writes nothing
                // and says so.
                string custom = Directory.CreateDirectory(Path.Combine(Application.StartupPath, "en-US", "Templates", "iAPC2", "Custom")).FullName;
                // The file has PDF text under an .xls name with mixed case; the failure below
                // shows that the export still takes it as the template.
                File.WriteAllText(Path.Combine(custom, "BREAtherValve.xls"), "%PDF-1.4");
                // The folder deleted above is made again, empty, for this run.
                folder = Directory.CreateDirectory(folder).FullName;
                string message = null;
                try
                {
                    WindowHelpers.Answer(() => apc2.Click("btnBreatherExportAll_Click"), "OK", WindowHelpers.PickFolder(folder), "OK",
                        (Action<Form>)(box => message = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box)));
                }
                finally
                {
                    // Removed in finally so the broken template stays out of later exports even
                    // when Answer throws.
                    Directory.Delete(custom, true);
                }
                Assert.Equal("Export all failed", message);
                // Nothing is written once the template fails to load.
                Assert.Empty(Directory.GetFiles(folder));
                Directory.Delete(folder, true);
                // Export: the selected record's workbook, as Export all wrote it.
                WindowHelpers.Pump(() => data.Tag == records.Items[0].Tag && records.Enabled);
                records.Items[1].Selected = true;
                // The same wait for the second record, Valve 1, which the export takes.
                WindowHelpers.Pump(() => data.Tag == records.Items[1].Tag && records.Enabled);
                WindowHelpers.Answer(() => apc2.Find<Button>("btnBreatherExport").PerformClick(), "Save",
                    (Action<Form>)(dialog => WindowHelpers.FileName(dialog).Text = apc2.File("valve.xls")));
                // Texts of the first 19 rows and 6 columns; a missing row or cell becomes null, so
                // both sheets compare cell by cell.
                Func<ISheet, string[]> cells = sheet => Enumerable.Range(0, 19).SelectMany(r => Enumerable.Range(0, 6).Select(c => sheet.GetRow(r)?.GetCell(c)?.ToString())).ToArray();
                // The single export matches the Valve 1 sheet that Export all wrote earlier.
                Assert.Equal(cells(baseInfo), cells(WindowHelpers.Workbook(apc2.File("valve.xls")).GetSheet("BaseInfo")));

                APC2Device device = ((iAPCA)apc2.Instrument).DeviceInstance;
                records.Items[0].Selected = true;
                // Deletes the selected first record, Valve 2: Yes confirms it and OK closes the
                // message.
                WindowHelpers.Answer(() => apc2.Click("btnBreatherDelete_Click"), "Yes", "OK");
                // One record is left on the device, and the list shows only Valve 1.
                Assert.Equal(1, device.GetDataCount(Selbera.Comm.Devices.APC2.Data.DataType.BreatherValveData).Result);
                Assert.Equal(new[] { "Valve 1" }, records.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
                WindowHelpers.Answer(() => apc2.Click("btnBreatherDeleteAll_Click"), "Yes", "OK");
                Assert.Equal(0, device.GetDataCount(Selbera.Comm.Devices.APC2.Data.DataType.BreatherValveData).Result);
            }
        }

        [Fact]
        public void AResultIsWrittenAsCsvWithItsConditionsErrorsAndContactCycles()
        {
            using (CardConsole<apcaInstrument> apc2 = new CardConsole<apcaInstrument>("apc2"))
            {
                // Only the contact gauge category is chosen, and its task's header is taken.
                TaskInfoHeader contact = (TaskInfoHeader)Node(Refresh(apc2, new[] { "ElectricContactPressureGauge" }, 0).Nodes, "Contact gauge").Tag;
                // WriteToCSV is called on a form built from the header's instrument and its first
                // result, and Show is never called on it.
                new ResultInfoForm(contact.Instrument, contact.ResultInfos[0].Result).WriteToCSV(apc2.File("contact.csv"));
                string[] lines = System.IO.File.ReadAllLines(apc2.File("contact.csv"));
                Assert.StartsWith("YXC-150-0008,ElectricContactPressureGauge,Li,", lines[1]);
                Assert.Equal("±1.60%FS,1.79%,1.02%,0.51%,1.28%", lines[7]);
                Assert.Equal("1600,1600,1628.672,1.79", lines[14]);
                // Contact cycle 1: four switching values, paired 40 apart.
                Assert.Equal("1,424.576,384.576,1224.576,1184.576", lines[21]);
                // Cycle 2 has no values, so its fields stay empty, but the line is still written.
                Assert.Equal("2,,,,", lines[22]);
            }
        }

        /// <summary>The tree's Export writes each picked result of the selected task as CSV into the folder chosen, under
        /// the instrument's name with a character a file name cannot hold replaced.</summary>
        [Fact]
        public void TheTreesExportWritesThePickedResultsAsCsv()
        {
            using (CardConsole<apcaInstrument> apc2 = new CardConsole<apcaInstrument>("apc2"))
            {
                TreeView tree = Refresh(apc2, null, 0);
                tree.SelectedNode = Node(tree.Nodes, "I/I converter");
                CheckedListBox results = apc2.Find<CheckedListBox>("clbTaskResults");
                // Only the second result, the as-left one, is picked.
                results.SetItemChecked(0, false);
                results.SetItemChecked(1, true);
                string folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "apc2-csv-" + Guid.NewGuid().ToString("N"))).FullName;
                // The folder picker is answered with OK and the new folder.
                WindowHelpers.Answer(() => apc2.Click("exportToolStripMenuItem_Click"), "OK", WindowHelpers.PickFolder(folder));
                string csv = Directory.GetFiles(folder).Single();
                string[] lines = System.IO.File.ReadAllLines(csv);
                Directory.Delete(folder, true);
                // The slash of I/I converter becomes □ in the file name, which then carries the
                // result type.
                Assert.StartsWith("I□I converter_AsLeft_", Path.GetFileName(csv));
                Assert.StartsWith("II-420-0009,IIConverter,Wang,", lines[1]);
                // The chosen folder is kept as the default directory.
                Assert.Equal(folder, torlaRia.Main.Instrument.iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath));
            }
        }


        /// <summary>A dial gauge 0-100 kPa, 1 % of span, read up and down over 0, 50, 100 once.</summary>
        private static DIPressureDialGauge DialGauge()
        {
            DIUnit kPa = new DIUnit() { Id = 1133, Name = "kPa" };
            // The same range serves as input and output, with a span of 100, so an error in kPa
            // equals its percent of span: 0.9 kPa reads as 0.90 %.
            DITRange range = new DITRange() { LRV = 0, URV = 100, Unit = kPa, Decimals = 2 };
            return new DIPressureDialGauge()
            {
                InputRange = range,
                OutputRange = range,
                XferFunction = new DIStandardXferFunction() { FunType = XferFunType.Linear, InputInfo = range, OutputInfo = range },
                TError = new DITError()
                {
                    Errors = new[] { new DISegmentError() { ErrorType = ErrorType.RELATIVETOSPAN, SegmentInfo = new DISegmentInfo() { Lower = 0, Upper = 100 },
                        Tolerace = new DISpanErrorTolerance() { Accuracy = 1, AccuracyDecimals = 2, ToleranceUnit = new DIUnit() { Name = "%" } } } },
                },
                TestInfo = new DITTestInfo() { ProcessSetting = new DITDialGaugeProcessTestSettings() { Repeats = 1, TapEnable = true } },
            };
        }

        /// <summary>
        /// A point whose input equals its set value; output is the first reading and tapped the
        /// second, both at two decimals.
        /// </summary>
        private static DITResultProcessPoint Point(double set, ProcessDirection direction, int index, double output, double tapped)
        {
            return new DITResultProcessPoint()
            {
                SetValue = set, InputValue = set, InputValueDecimals = 2, OutputValue = output, OutputValueDecimals = 2,
                OutputSecondValue = tapped, OutputSecondValueDecimals = 2, ProcessDirection = direction, ProcessIndex = index, ReadingCount = 1,
            };
        }

        /// <summary>The process figures of a result (max error, hysteresis, zero and span error, tapping) as the views
        /// and exports show them.</summary>
        [Fact]
        public void TheProcessFiguresOfAResultComeFromItsPoints()
        {
            DIPressureDialGauge gauge = DialGauge();
            DITResultProcessPointList points = new DITResultProcessPointList()
            {
                ResultPoints = new List<DITResultProcessPoint>()
                {
                    Point(0, ProcessDirection.UP, 0, 0.2, 0.1), Point(50, ProcessDirection.UP, 1, 50.3, 50.1), Point(100, ProcessDirection.UP, 2, 100.4, 100.2),
                    Point(100, ProcessDirection.DOWN, 2, 100.6, 100.5), Point(50, ProcessDirection.DOWN, 1, 50.9, 50.8), Point(0, ProcessDirection.DOWN, 0, 0.5, 0.5),
                },
            };
            ErrorResult max = TErrorCalculation.CalculateMaxError(gauge, points);
            // The largest |output - set| is 50.9 at 50 kPa going down, 0.9 of a span of 100: 0.90
            // %.
            Assert.Equal("0.90%", max.RealErrorText);
            // Hysteresis: down minus up, the largest at 50 kPa (0.6), in % of span with the tolerance's 2 decimals.
            ErrorResult hysteresis = TErrorCalculation.CalcMaxHysteresis(gauge, points);
            Assert.Equal(0.6, hysteresis.AbsoluteError.Value, 6);
            Assert.Equal("0.60%", hysteresis.RealErrorText);
            ErrorResult[] zeroSpan = TErrorCalculation.CalcZeroSpanError(gauge, points);
            Assert.Equal(new[] { "0.50%", "0.20%" }, zeroSpan.Select(e => e.RealErrorText));
            // Tapping moves a reading by its second minus its first; the largest of the points (0 at the zero on the
            // way down) is the maximum; the tapped readings' largest error is at 50 kPa on the way down.
            Assert.Equal(0.0, TErrorCalculation.GetMaxTappingDisplacement(gauge, points).Value, 6);
            // The tapped readings' largest deviation is 50.8 at 50 kPa going down, 0.8 of span.
            Assert.Equal("0.80%", TErrorCalculation.CalculateMaxTappedError(gauge, points).RealErrorText);
            // The tapped readings' hysteresis, down minus up, the largest at 50 kPa (0.7), in % of span.
            Assert.Equal("0.70%", TErrorCalculation.CalcMaxTappedHysteresis(gauge, points).RealErrorText);
            // With the error table split at 50 kPa (1 % of span below, 2 % above), full scale takes the upper band.
            gauge.TError.Errors[0].SegmentInfo.Upper = 50;
            gauge.TError.Errors = new[] { gauge.TError.Errors[0], new DISegmentError() { ErrorType = ErrorType.RELATIVETOSPAN, SegmentInfo = new DISegmentInfo() { Lower = 50, Upper = 100 },
                Tolerace = new DISpanErrorTolerance() { Accuracy = 2, AccuracyDecimals = 2, ToleranceUnit = new DIUnit() { Name = "%" } } } };
            // 100 falls in the upper band, so its tolerance is 2, not 1.
            Assert.Equal(2.0, TErrorCalculation.CalculateError(gauge, new TValue(100, 2), new TValue(100.4, 2)).ToleranceUpper, 6);
        }

        /// <summary>A switch's figures from its contact points: the average and spread of the switching values, the
        /// largest deviation from the set point, the differential gap, and their errors.</summary>
        [Fact]
        public void TheSwitchFiguresComeFromItsContactPoints()
        {
            DIPressureDialGauge gauge = DialGauge();
            // Builds a contact point with set value 50 from its repeat index, switch state and
            // switching value.
            Func<int, DISwitchStatus, double, DITResultContactPoint> point = (repeat, status, value) => new DITResultContactPoint()
            {
                RepeatIndex = repeat, SwStatus = status, ActionValue = value, ActionValueDecimal = 2, SetValue = 50, SetValueDecimals = 2,
            };
            DITResultContactPointList contacts = new DITResultContactPointList()
            {
                ResultPoints = new List<DITResultContactPoint>()
                {
                    point(0, DISwitchStatus.Closed, 50.4), point(0, DISwitchStatus.Open, 47.0),
                    point(1, DISwitchStatus.Closed, 50.8), point(1, DISwitchStatus.Open, 47.2),
                    point(2, DISwitchStatus.Closed, 49.8), point(2, DISwitchStatus.Open, 46.9),
                },
            };
            using (apcaInstrument console = new apcaInstrument())
            {
                double spread;
                // The closing values 50.4, 50.8 and 49.8 average 151 / 3 = 50.333, and the spread
                // is 50.8 - 49.8 = 1.0.
                TValue closing = console.GetSwitchingValueAvg(contacts, DISwitchStatus.Closed, out spread);
                Assert.Equal(50.333333, closing.Value, 5);
                Assert.Equal(1.0, spread, 6);
                // The set value that the points carry, 50.
                TValue setPoint = console.GetSetpointValue(contacts);
                Assert.Equal(50.0, setPoint.Value);
                // The opening deviations from 50 are -3.0, -2.8 and -3.1; the largest magnitude,
                // -3.1, keeps its sign.
                Assert.Equal(-3.1, console.GetMaxSetPointDiviation(contacts, setPoint, DISwitchStatus.Open).Value, 6);
                // Closed minus open for each repeat gives 3.4, 3.6 and 2.9; the largest is 3.6.
                Assert.Equal(3.6, console.GetMaxDifferentialGap(contacts).Value, 6);
                // 50.333 - 50 = 0.333 over the span of 100: 0.33 %.
                Assert.Equal("0.33%", TErrorCalculation.CalculateSwitchSetPointDiviationError(gauge, setPoint, closing).RealErrorText);
                // The spread of 1.0 over the span of 100: 1.00 %.
                Assert.Equal("1.00%", TErrorCalculation.CalculateSwitchRepeatability(gauge, setPoint, spread).RealErrorText);
            }
        }

        /// <summary>A result of two repeats stopped in the second cycle (3 points a cycle, 4 taken): each cycle shows its
        /// own points; the tapping rows show every reading of a point.</summary>
        [Fact]
        public void AStoppedResultShowsThePointsOfEachCycle()
        {
            DIPressureDialGauge gauge = DialGauge();
            // Two repeats of three rising points: a full run would hold six points.
            DITDialGaugeProcessTestSettings setting = new DITDialGaugeProcessTestSettings() { Repeats = 2, ProcessMode = DIStroke.Increase };
            setting.TestPointList.AddRange(new[] { 0.0, 50.0, 100.0 }.Select(v => new DITPoint() { SetValue = v }));
            // Each point also records its input and output as one-reading process arrays.
            Func<double, double, DITResultProcessPoint> point = (set, output) =>
            {
                DITResultProcessPoint p = Point(set, ProcessDirection.UP, 0, output, output);
                p.InputProcessValue = new[] { set };
                p.OutputProcessValue = new[] { output };
                return p;
            };
            // Four points taken: a whole first cycle and the zero of the second.
            ResultInfo result = new ResultInfo()
            {
                Result = new DITResultInfo()
                {
                    TestInfo = new DITTestInfo() { ProcessSetting = setting },
                    ResultData = new DITResultData() { ProcessPointList = new DITResultProcessPointList() { ResultPoints = new List<DITResultProcessPoint>() {
                        point(0, 0.1), point(50, 50.2), point(100, 100.3), point(0, 0.4) } } },
                },
            };
            using (apcaInstrument console = new apcaInstrument())
            {
                // The data list is a private field read through WindowHelpers.Field; the console
                // is never shown.
                ListView data = WindowHelpers.Field<ListView>(console, "lstTaskDataResult");
                WindowHelpers.Call(console, "SetTypicalGeneralData", new TaskInfoHeader() { Instrument = gauge }, result);
                // Points are grouped by position: the first three into Cycle1 and the fourth into
                // Cycle2.
                Assert.Equal(new[] { "Cycle1", "Cycle1", "Cycle1", "Cycle2" }, data.Items.Cast<ListViewItem>().Select(i => i.Group.Name));
                // Column 3 holds the output as recorded: 100.3 ends cycle 1, and 0.4 opens cycle
                // 2.
                Assert.Equal(new[] { "100.3", "0.4" }, data.Items.Cast<ListViewItem>().Skip(2).Select(i => i.SubItems[3].Text));

                // The tapping rows: a point read three times shows each reading on a row of its own, after the header row.
                DITResultProcessPoint three = point(50, 50.2);
                three.ReadingCount = 3;
                // Three readings for one point, with the same array for the output and the tapped
                // values.
                three.OutputProcessValue = three.OutputSecondProcessValue = new[] { 50.2, 50.3, 50.4 };
                result.Result.ResultData.ProcessPointList.ResultPoints = new List<DITResultProcessPoint>() { three };
                // Cleared so that only the rows from this call are counted.
                data.Items.Clear();
                WindowHelpers.Call(console, "GetTappingDataInfo", new TaskInfoHeader() { Instrument = gauge }, result);
                // Row 0 is the point's header row, and rows 1 to 3 hold the three readings.
                Assert.Equal(new[] { "50.2", "50.3", "50.4" }, data.Items.Cast<ListViewItem>().Skip(1).Select(i => i.SubItems[3].Text));
            }
        }

        [Fact]
        public void HpcTasksResultsAndLoggerRecordsAreShownAndDeleted()
        {
            using (CardConsole<hpcInstrument> hpc = new CardConsole<hpcInstrument>("hpc"))
            {
                ListView tasks = hpc.Find<ListView>("lstTasks");
                // The refresh answers one dialog with OK.
                WindowHelpers.Answer(() => hpc.Click("btnTaskRefresh_Click"), "OK");
                // The tasks are listed as PS-3, TT-2, PT-1.
                Assert.Equal(new[] { "Switch PS-3", "Transmitter TT-2", "Gauge PT-1" }, tasks.Items.Cast<ListViewItem>().Select(i => i.Text));
                // Selecting the gauge loads its two results and the summary label.
                tasks.Items[2].Selected = true;
                ListView results = hpc.Find<ListView>("lstResults");
                Assert.Equal(2, results.Items.Count);
                Assert.Equal("Gauge PT-1  SN: UUT001  Repeats: 2", hpc.Find<Label>("lblTaskInfo").Text);
                results.Items[0].Selected = true;
                ListView cycles = hpc.Find<ListView>("lstResultData");
                Assert.Equal(new[] { "1", "0", "0.5", "1000", "999.5" }, WindowHelpers.Texts(cycles.Items[0]));

                // Deleting the selected result leaves one.
                WindowHelpers.Answer(() => hpc.Click("btnResultDelete_Click"), "Yes");
                Assert.Single(results.Items.Cast<ListViewItem>());
                tasks.SelectedItems.Clear();
                tasks.Items[1].Selected = true;
                // Selecting the transmitter puts a single ucTransmitter control into the type
                // panel.
                Assert.IsType<torlaRia.Main.Instrument.iInstrumentApp.Controls.IHPC.ucTransmitter>(hpc.Find<Panel>("pnlTypeControl").Controls.Cast<Control>().Single());
                // Delete removes only the selected task.
                WindowHelpers.Answer(() => hpc.Click("btnTaskDelete_Click"), "Yes");
                Assert.Equal(new[] { "Switch PS-3", "Gauge PT-1" }, tasks.Items.Cast<ListViewItem>().Select(i => i.Text));
                WindowHelpers.Answer(() => hpc.Click("btnTaskDeleteAll_Click"), "Yes");
                Assert.Empty(tasks.Items);

                ListView loggers = hpc.Find<ListView>("lstLoggers");
                // The logger tab is opened before its refresh is clicked.
                hpc.Tab("tabDataLogger");
                hpc.Click("btnLoggerRefresh_Click");
                Assert.Equal(new[] { "Log 1", "Log 2" }, loggers.Items.Cast<ListViewItem>().Select(i => i.Text));
                loggers.Items[0].Selected = true;
                // Carriage returns are stripped so the label compares with plain \n line breaks.
                Assert.Equal("Interval: 500 ms\nMax: 105  Min: 95  Ave value: 100.1491", hpc.Find<Label>("lblLoggerInfo").Text.Replace("\r", ""));
                // Row 1 of the logger data is sample 2 at 0.5, one 500 ms interval after the
                // first.
                Assert.Equal(new[] { "2", "0.5", "100.499" }, WindowHelpers.Texts(hpc.Find<ListView>("lstLoggerData").Items[1]));
                // Delete needs Yes and then OK, while Delete all below needs only Yes.
                WindowHelpers.Answer(() => hpc.Click("btnLoggerDelete_Click"), "Yes", "OK");
                Assert.Equal(new[] { "Log 2" }, loggers.Items.Cast<ListViewItem>().Select(i => i.Text));
                WindowHelpers.Answer(() => hpc.Click("btnLoggerDeleteAll_Click"), "Yes");
                Assert.Empty(loggers.Items);
            }
        }

        [Fact]
        public void LantafenDaqRecordsAreListedSavedAndDeleted()
        {
            using (CardConsole<lantafenInstrument> lantafen = new CardConsole<lantafenInstrument>("lantafen"))
            {
                // A DAQ run of 20 sweeps on two channels, as the scanner's own panel records one.
                LANTAFENBase scanner = ((iLANTAFEN)lantafen.Instrument).DeviceInstance;
                // Two enabled channels; their names become the CSV's column headers.
                List<DIFunctionChannelConfig> channels = new List<DIFunctionChannelConfig>()
                {
                    new DIFunctionTCChannelConfig() { Name = "CH1-01", Enabled = true }, new DIFunctionVoltageChannelConfig() { Name = "CH1-02", Enabled = true },
                };
                // Channel setup, scan list, 20-sweep DAQ config and start, each checked through
                // IsCorrect.
                Assert.True(scanner.SetChannelConfig(ModuleIndex.InFront, channels).IsCorrect);
                Assert.True(scanner.StartScanChannels(channels.Select(c => new DIScanInfo() { ChannelName = c.Name, NPLC = NPLCType.Fast }).ToList()).IsCorrect);
                Assert.True(scanner.SetDAQScanConfig(new DAQScanConfig(20, NPLCType.Fast)).IsCorrect);
                Assert.True(scanner.StartDAQScan().IsCorrect);
                // Waits until the scanner reports the scan as finished, so the file exists before
                // the console refreshes.
                InstrumentSimulator.WaitFor(() => scanner.GetDAQScanState().Result, s => s == DAQScanState.FinishScan);

                // The refresh lists one DAQ file and one result file.
                lantafen.Click("btnRefresh_Click");
                ListView daq = lantafen.Find<ListView>("lstDAQ");
                Assert.Single(daq.Items.Cast<ListViewItem>());
                Assert.Equal(new[] { "ETF_0001" }, lantafen.Find<ListView>("lstResults").Items.Cast<ListViewItem>().Select(i => i.Text));
                // The Tag is the file record, whose Length is compared with the saved file.
                FileResultItem item = (FileResultItem)daq.Items[0].Tag;

                daq.Items[0].Selected = true;
                // The save dialog gets the path, and then the message is closed with OK.
                WindowHelpers.Answer(() => lantafen.Click("btnSave_Click"), "Save",
                    (Action<Form>)(dialog => WindowHelpers.FileName(dialog).Text = lantafen.File("daq.csv")),
                    "OK");
                string[] lines = System.IO.File.ReadAllLines(lantafen.File("daq.csv"));
                // The saved CSV has exactly the byte length that the scanner listed.
                Assert.Equal(item.Length, new FileInfo(lantafen.File("daq.csv")).Length);
                Assert.Equal("Sweep,Time,CH1-01,CH1-02", lines[0]);
                // One header line plus one line per sweep: 1 + 20 = 21.
                Assert.Equal(21, lines.Length);

                daq.Items[0].Selected = true;
                WindowHelpers.Answer(() => lantafen.Click("btnDelete_Click"), "Yes", "OK");
                Assert.Empty(daq.Items);
                // The delete reached the scanner as well.
                Assert.Equal(0, scanner.GetDAQFilesCount().Result);
                // A record no longer on the scanner is not reported as saved.
                Assert.False(((iLANTAFEN)lantafen.Instrument).SaveDAQFile(item, lantafen.File("gone.csv")));
            }
        }
    }
}
