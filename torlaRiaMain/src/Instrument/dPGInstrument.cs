/*
 * Displays one pressure-gauge instrument's logging status and recorded data in a ribbon-styled
 * form, and lets the user start or stop logging, set the interval, upload, delete, chart and
 * export the log. The constructor builds the controls, applies a color theme, fills the
 * pressure-unit list from the device and, once the form loads, starts a background RefreshUI that
 * marshals the status reads onto the UI thread. Start, stop, interval, refresh, and a successful
 * upload or delete each start another RefreshUI so the labels follow the device. Upload fills
 * lstLoggingFile, and the text in that list is the shared store that export and GetPointList read
 * back by column position.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace torlaRia.Main.Instrument {
    /// <summary>
    /// The form is bound to the single instrument given to its constructor. Device calls go through
    /// the iDPG interface, so the instrument must implement iDPG or the hard cast in InitializeUI
    /// throws before the form is shown.
    /// </summary>
    public class dpgInstrument : System.Windows.Forms.Form {
        /// <summary>
        /// SetBase walks this panel's direct children, tabPageSwitcher1 and tabInstrument, and
        /// their nested ribbon controls to recolor them.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabStripPage tabStripPage4;
        private RibbonStyle.TabStripPage tabStripPage1;
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tab1;
        private RibbonStyle.TabPanel tabLogging;
        private RibbonStyle.TabPanel tabPanel4;
        private RibbonStyle.TabPanel tabPanel1;
        private RibbonStyle.TabPanel tabPanel2;
        private RibbonStyle.RibbonButton btnRefresh;
        private RibbonStyle.RibbonButton btnExport;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuRemove;
        private System.Windows.Forms.ToolStripMenuItem menuLoad;
        private System.Windows.Forms.ToolStripMenuItem menuVerify;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Its row text is what export and GetPointList read, so both see pressure and temperature
        /// in the units and formats chosen at upload time, not the current selections.
        /// </summary>
        private System.Windows.Forms.ListView lstLoggingFile;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader colNo;
        private System.Windows.Forms.ColumnHeader colDateTime;
        private System.Windows.Forms.ColumnHeader colPressureValue;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ColumnHeader colPressureUnit;
        private System.Windows.Forms.ColumnHeader colTemperature;
        private System.Windows.Forms.ColumnHeader colInterval;
        private System.Windows.Forms.Panel panelTest;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.ProgressBar pgBarPercent;
        private System.Windows.Forms.Label lblPercent;
        private RibbonStyle.RibbonButton btnChart;
        private System.Windows.Forms.GroupBox gbState;
        private System.Windows.Forms.Label lblDateTime;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label lblDataCounts;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lblCapacity;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblInterval;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox gbSettings;
        private System.Windows.Forms.Label lblIntervalUnit;
        /// <summary>
        /// The designer limits this to 1..99999, and btnInterval_Click sends it to
        /// SetLoggingInterval as an int.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudInterval;
        private System.Windows.Forms.Button btnInterval;
        private System.Windows.Forms.Button btnLogging;
        private System.Windows.Forms.Button btnDeleteData;
        /// <summary>
        /// A DropDownList, so the text is always one of the units the device listed. The selected
        /// text chooses both custom-factor mode and the UnitCollection index used during upload.
        /// </summary>
        private System.Windows.Forms.ComboBox cboUnit;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbtK;
        private System.Windows.Forms.RadioButton rbtF;
        /// <summary>
        /// The designer checks rbtC, so ℃ is the default. GetCurrentTemperatureUnit reads these
        /// buttons at the time of each upload and export.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtC;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ColumnHeader colTempUnit;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.DateTimePicker dtEnd;
        public System.Windows.Forms.DateTimePicker dtStart;
        private System.Windows.Forms.Button btnStop;

        /// <summary>
        /// Only GetCustomUnitFactor takes this lock. The other device calls through instrument are
        /// made without it.
        /// </summary>
        private object lockobj = new object();
        /// <summary>
        /// The same object as instrument, cast with as. It is read only in GetCustomUnitFactor.
        /// </summary>
        private iDPG idpgInstrument = null;
        /// <summary>
        /// Set once in InitializeUI. The handlers cast it to iDPG for device calls, and export also
        /// uses its serial number and runtime type name.
        /// </summary>
        private iInstrument instrument = null;
        /// <summary>
        /// The designer container. Dispose releases it, together with contextMenuStrip1, which is
        /// registered in it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These are 1-based row numbers in the DataLogging template, one for the info block and
        /// one for the first record.
        /// </summary>
        private static int InfoExcelRowIndex = 5;
        /// <summary>
        /// Both values are read only by btnExport_Click, which subtracts 1 because NPOIValue rows
        /// are zero-based. That puts the info block on row indexes 4 to 9 and the records on index
        /// 12 and below.
        /// </summary>
        private static int DataExcelRowIndex = 13;

        /// <summary>
        /// The values are row offsets from InfoExcelRowIndex and must follow the template's row
        /// order.
        /// </summary>
        private enum DPGInfoExcelItemIndex : int {
            /// <summary>
            /// With InfoExcelRowIndex 5, Type lands on row index 4, SN on 5, Rang on 6, Version on
            /// 7, Birthday on 8 and FunOfSave on 9, all in column 2.
            /// </summary>
            Type = 0,
            SN = 1,
            Rang = 2,
            Version = 3,
            Birthday = 4,
            FunOfSave = 5,
        }

        #region 加载初始化
        /// <summary>
        /// InitializeComponent must run first, because InitializeUI styles, sizes and binds the
        /// controls it creates.
        /// </summary>
        public dpgInstrument(iInstrument inst) {
            this.InitializeComponent();
            this.InitializeUI(inst);
        }

        /// <summary>
        /// Binds the form to inst, titles it "Model (SerialNumber)" and applies the default theme.
        /// It also reads the supported units and the current pressure unit from the device
        /// synchronously, so those device calls happen during construction, before the form is
        /// shown.
        /// </summary>
        private void InitializeUI(iInstrument inst) {
            this.SetStyle("Azure");

            instrument = inst;
            this.Text = string.Format("{0} ({1})"
            , inst.Model
            , inst.SerialNumber);

            this.Tag = 1;

            inst.DiscardString = null;

            // g_DataReceiveEvent clamps to this same 0..100 range before setting Value.
            pgBarPercent.Minimum = 0;
            pgBarPercent.Maximum = 100;

            idpgInstrument = inst as iDPG;

            // 压力单位
            List<string> units = ((iDPG)instrument).GetSupportUnitsWithCustome();
            cboUnit.DataSource = units;
            // When the device's current unit is missing from the list, the first unit is selected.
            // An empty list leaves -1, which selects nothing.
            int unitIndex = units.IndexOf(((iDPG)instrument).GetPressureData().PressureUnit);
            // For example, if the device's unit is at position 3 in the list, index 3 is selected.
            // An unknown unit gives 0.
            cboUnit.SelectedIndex = (unitIndex == -1 && units.Count != 0) ? 0 : unitIndex;

            // The state is read on a background thread so the form can finish showing; it starts
            // once the form loads, as it marshals its reads onto the form's window.
            // IsBackground keeps the thread from holding the process open, and the UI culture is
            // copied so resource text matches.
            Thread refreshThread = new Thread(new ParameterizedThreadStart(RefreshUI));
            refreshThread.IsBackground = true;
            refreshThread.Name = "RefreshUI";
            refreshThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            this.Load += (sender, e) => refreshThread.Start();
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// Sends the stop command on the UI thread and then rereads the status on a new thread. The
        /// labels change only after that thread's Invoke runs.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e) {
            iDPG dpg = instrument as iDPG;
            // Each device change is followed by a fresh state read, so the labels show what the
            // device reports.
            dpg.SetLogging(false);

            // Each click creates its own thread. Two quick clicks give two RefreshUI calls, and
            // because both go through Invoke, their bodies run one after the other on the UI
            // thread.
            Thread refreshThread = new Thread(new ParameterizedThreadStart(RefreshUI));
            refreshThread.IsBackground = true;
            refreshThread.Name = "RefreshUI";
            refreshThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            refreshThread.Start();
        }

        private void tab1_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// This only rereads the status labels. The records already in lstLoggingFile are not
        /// reloaded.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e) {
            Thread refreshThread = new Thread(new ParameterizedThreadStart(RefreshUI));
            refreshThread.IsBackground = true;
            refreshThread.Name = "RefreshUI";
            refreshThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            refreshThread.Start();
        }

        /// <summary>
        /// Reads the whole log from the device, converts each temperature to the selected unit and
        /// spreads records that share a timestamp. It then fills lstLoggingFile with pressure
        /// converted to the unit chosen in cboUnit, sets the Tags and rereads the status.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e) {
            // These controls are disabled during the read and enabled again on both the empty and
            // the success path.
            tabLogging.Enabled = btnLogging.Enabled = btnInterval.Enabled = btnDeleteData.Enabled = btnUpload.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            lstLoggingFile.Items.Clear();
            toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("Refreshing");

            iDPG dpg = instrument as iDPG;
            // The handler is attached only for the length of GetLoggingFile, so the progress bar
            // follows this read. Removing it works with a new delegate instance, because delegates
            // compare equal by target and method.
            dpg.DataReceiveEvent += new iDPG.DataReceivingHandler(g_DataReceiveEvent);
            // This runs on the UI thread and returns only after the device read has ended, so the
            // form stays busy for the whole read.
            List<DataItem> dataItems = dpg.GetLoggingFile();
            // An empty or null result returns here with the list already cleared.
            // lstLoggingFile.Tag and btnChart.Tag keep whatever an earlier upload stored.
            if (dataItems == null || dataItems.Count == 0) {
                LogWrapper.Exception(new Exception("Reflash :\u3000dataItems = null || dataItems.count = 0"));
                this.Cursor = Cursors.Default;
                tabLogging.Enabled = btnLogging.Enabled = btnInterval.Enabled = btnDeleteData.Enabled = btnUpload.Enabled = true;
                toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("Ready");
                return;
            }

            // items is built one to one from dataItems, so index i refers to the same record in
            // both.
            Item[] items = new Item[dataItems.Count];
            for (int Index = 0; Index < dataItems.Count; Index++) {
                items[Index] = new Item(dataItems[Index]);
            }

            // 温度单位转换, 相同记录时间按间隔累加
            DateTime baseTime = items[0].DateTime;
            int offsetSeconds = 0;
            double temperature = 0d;
            // Read once before the loop. The switch cases below are the exact strings this method
            // returns, so ℃ falls to the default case.
            string temperatureUnit = GetCurrentTemperatureUnit();
            for (int Index = 0; Index < items.Length; Index++) {
                switch (temperatureUnit) {
                    case "℉":
                        if (double.TryParse(items[Index].Temperature, out temperature)) {
                            // Readings are treated as Celsius and converted with F = C × 9/5 + 32,
                            // so 25 becomes "77.0". Text that does not parse as a number is kept
                            // as it was.
                            items[Index].Temperature = (temperature * 9d / 5d + 32d).ToString("F1");
                        }
                        break;
                    case "K":
                        if (double.TryParse(items[Index].Temperature, out temperature)) {
                            // For example, 26.85 becomes "300.0". Celsius and any other selection
                            // fall to the default case and are left as read.
                            items[Index].Temperature = (temperature + 273.15).ToString("F1");
                        }
                        break;
                    default:
                        break;
                }

                if (Index == 0) {
                }
                else if (items[Index].DateTime == baseTime) {
                    // The offset adds this record's own interval, so when intervals differ inside
                    // a run, each shift is the running sum of the intervals so far.
                    offsetSeconds += items[Index].Interval;
                    items[Index].DateTime = items[Index].DateTime.AddSeconds(offsetSeconds);
                }
                else {
                    // A different timestamp becomes the new base. Shifted rows never become the
                    // base, so each comparison is made against the original recorded time.
                    baseTime = items[Index].DateTime;
                    offsetSeconds = 0;
                }
            }

            lstLoggingFile.Items.Clear();
            int unitIndex = 0;
            int digits = 0;
            // The custom factor is read from the device on every upload, even when a standard unit
            // is selected.
            double customFactor = GetCustomUnitFactor();
            if (IsCustomeUnit()) {
                digits = UnitCollection.GetPressureDigitsWithCustome(dpg, customFactor);
            }
            else {
                // The same index is used for the value conversion, the digit count and the unit
                // name in column 4, so all three stay consistent.
                unitIndex = UnitCollection.GetUnitIndex(cboUnit.SelectedItem.ToString());
                digits = UnitCollection.GetPressureDigits(dpg, unitIndex);
            }

            for (int Index = 0; Index < dataItems.Count; Index++) {
                // Pressure is converted from the recorded value either by the custom factor or by
                // the unit index chosen once above. That keeps the digits and the unit label the
                // same for every row.
                double pressure = double.Parse(items[Index].Pressure);
                double value = IsCustomeUnit() ? UnitCollection.ConvertToCustome(pressure, customFactor) : UnitCollection.Convert(pressure, unitIndex);
                // The column order is a contract. GetPointList reads SubItems 2 to 7 and the
                // export reads 1 to 5 and 7, so moving a column breaks both. Column 0 is left
                // empty for columnHeader5.
                var listItem = new ListViewItem(new string[]{
                    string.Empty,
                    (Index + 1).ToString(),
                    items[Index].DateTime.ToString(),
                    value.ToString("F" + digits),
                    IsCustomeUnit() ? "UC" : UnitCollection.Items[unitIndex].Name,
                    items[Index].Temperature,
                    GetCurrentTemperatureUnit(),
                    items[Index].Interval.ToString()
                });
                // Rows are added one at a time in record order, so the number in column 1 equals
                // the row position plus one.
                lstLoggingFile.Items.Add(listItem);
            }

            // The list Tag keeps the records as read from the device. The chart button Tag keeps
            // the copies with shifted times and converted temperatures.
            lstLoggingFile.Tag = dataItems;
            btnChart.Tag = items;
            tabLogging.Enabled = btnLogging.Enabled = btnInterval.Enabled = btnDeleteData.Enabled = btnUpload.Enabled = true;
            this.Cursor = Cursors.Default;
            toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("Ready");
            // The count here equals dataItems.Count, which is above zero after the early return,
            // so this branch runs after every upload that reaches this point.
            if (lstLoggingFile.Items.Count > 0) {
                btnDeleteData.Enabled = btnExport.Enabled = btnChart.Enabled = true;
            }
            dpg.DataReceiveEvent -= new iDPG.DataReceivingHandler(g_DataReceiveEvent);

            // The status labels are refreshed after an upload in the same way as after the device
            // commands.
            Thread refreshThread = new Thread(new ParameterizedThreadStart(RefreshUI));
            refreshThread.IsBackground = true;
            refreshThread.Name = "RefreshUI";
            refreshThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            refreshThread.Start();
        }

        /// <summary>
        /// Sends the start command. The interval is not sent here; btnInterval sends the value in
        /// nudInterval separately.
        /// </summary>
        private void btnLogging_Click(object sender, EventArgs e) {
            iDPG dpg = instrument as iDPG;
            dpg.SetLogging(true);

            Thread refreshThread = new Thread(new ParameterizedThreadStart(RefreshUI));
            refreshThread.IsBackground = true;
            refreshThread.Name = "RefreshUI";
            refreshThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            refreshThread.Start();
        }

        /// <summary>
        /// lblInterval shows this value only after RefreshUI reads back what the device reports.
        /// </summary>
        private void btnInterval_Click(object sender, EventArgs e) {
            iDPG dpg = instrument as iDPG;
            dpg.SetLoggingInterval((int)nudInterval.Value);

            Thread refreshThread = new Thread(new ParameterizedThreadStart(RefreshUI));
            refreshThread.IsBackground = true;
            refreshThread.Name = "RefreshUI";
            refreshThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            refreshThread.Start();
        }

        /// <summary>
        /// Nothing is sent to the device unless the password dialog returns OK.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e) {
            Password passwordDialog = new Password(false);
            if (passwordDialog.ShowDialog() != DialogResult.OK)
                return;

            iDPG dpg = instrument as iDPG;
            // The password from the dialog's Tag goes to the device, and only a true result clears
            // the list.
            if (dpg.DeleteLoggingFile(passwordDialog.Tag.ToString())) {
                lstLoggingFile.Items.Clear();
                // After Clear the count is always 0, so delete and export are disabled until data
                // is loaded again.
                if (!(lstLoggingFile.Items.Count > 0)) {
                    btnDeleteData.Enabled = btnExport.Enabled = false;
                }
                MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("LogData_Delete_Succeed"), torlaRia.Main.Resource.iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                Thread refreshThread = new Thread(new ParameterizedThreadStart(RefreshUI));
                refreshThread.IsBackground = true;
                refreshThread.Name = "RefreshUI";
                refreshThread.CurrentUICulture = CultureInfo.CurrentUICulture;
                refreshThread.Start();
            }
            else {
                MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("LogData_Delete_Failed"), torlaRia.Main.Resource.iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Writes the device info and every list row into the DataLogging template for the
        /// configured culture and instrument type. It then saves the result as .xls or converts it
        /// to .pdf, and tries to open the file.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e) {
            // Export needs rows already loaded into the list, because every value comes from the
            // list text.
            if (lstLoggingFile.Items == null || !(lstLoggingFile.Items.Count > 0)) {
                LogWrapper.Exception(new Exception("Export : dataItems = null || dataItems.count = 0"));
                return;
            }

            iDPG dpg = instrument as iDPG;
            SaveFileDialog saveDialog = new SaveFileDialog();
            // The stored default directory is used only if it exists. Otherwise the dialog keeps
            // its own starting folder.
            string defaultDirectory = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (Directory.Exists(defaultDirectory)) {
                saveDialog.InitialDirectory = defaultDirectory;
            }
            saveDialog.Filter = "*.xls|*.xls|*.pdf|*.pdf";
            // A gauge name stored under this serial number replaces the serial in the suggested
            // file name. An empty entry falls back to the serial.
            string gaugeName = iProfile.GetValue("GaugeName", instrument.SerialNumber, GlobalParameters.ProfileFilePath);
            if (string.IsNullOrEmpty(gaugeName)) {
                gaugeName = instrument.SerialNumber;
            }
            saveDialog.FileName = string.Format("{0}_{1}", gaugeName, DateTime.Now.ToString("yyyyMMddhhmmss"));
            if (saveDialog.ShowDialog() != DialogResult.OK)
                return;

            // PDF export stops here when the Office component check fails.
            if (Path.GetExtension(saveDialog.FileName).Equals(".pdf")) {
                if (!torlaRia.Main.Base.OfficeHelper.CheckOfficeComponents(true, true)) return;
            }

            toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("ExportAll_Start");
            // The culture value read here names the folder that holds the template.
            string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            // The template is chosen by culture and instrument type, for example
            // StartupPath\en-US\Templates\<type name>\DataLogging.xls.
            string templatePath = string.Format("{0}\\{1}\\Templates\\{2}\\DataLogging.xls", Application.StartupPath, culture, instrument.GetType().Name);
            torlaRia.helper.iNPOIExcelApplication excel = new torlaRia.helper.iNPOIExcelApplication(templatePath);
            ListView.ListViewItemCollection rows = lstLoggingFile.Items;
            List<Selbera.NPOI.Excel.NPOIValue> values = new List<Selbera.NPOI.Excel.NPOIValue>();

            // 仪表信息
            values.Add(new Selbera.NPOI.Excel.NPOIValue(InfoExcelRowIndex - 1 + (int)DPGInfoExcelItemIndex.Type, 2, dpg.Model));
            values.Add(new Selbera.NPOI.Excel.NPOIValue(InfoExcelRowIndex - 1 + (int)DPGInfoExcelItemIndex.SN, 2, dpg.SerialNumber));
            // The range unit comes from PRESUnit with the device's UnitIndex, not from cboUnit.
            // For example, LRV 0 and URV 100 give "( 0 ~ 100 ) " followed by that unit's name,
            // while the record rows use the unit chosen at upload.
            values.Add(new Selbera.NPOI.Excel.NPOIValue(InfoExcelRowIndex - 1 + (int)DPGInfoExcelItemIndex.Rang, 2, string.Format("( {0} ~ {1} ) {2}", dpg.LRV.ToString(), dpg.URV.ToString(), PRESUnit.Items[dpg.UnitIndex].Name)));
            values.Add(new Selbera.NPOI.Excel.NPOIValue(InfoExcelRowIndex - 1 + (int)DPGInfoExcelItemIndex.Version, 2, dpg.Version.ToString()));
            values.Add(new Selbera.NPOI.Excel.NPOIValue(InfoExcelRowIndex - 1 + (int)DPGInfoExcelItemIndex.Birthday, 2, dpg.Birthday));
            values.Add(new Selbera.NPOI.Excel.NPOIValue(InfoExcelRowIndex - 1 + (int)DPGInfoExcelItemIndex.FunOfSave, 2, dpg.FunOfSave));
            // This assignment also renames list column 5 to "Temperature(unit)" from the current
            // radio selection. The same text is written to zero-based cell (8, 4).
            values.Add(new Selbera.NPOI.Excel.NPOIValue(8, 4, lstLoggingFile.Columns[5].Text = string.Format("{0}({1})", torlaRia.Main.Resource.iResource.GetString("Temperature"), GetCurrentTemperatureUnit())));

            // 记录数据
            for (int Index = 0; Index < rows.Count; Index++) {
                // The first record goes to zero-based row 12, which is sheet row 13
                // (DataExcelRowIndex).
                values.Add(new Selbera.NPOI.Excel.NPOIValue(Index + DataExcelRowIndex - 1, 0, rows[Index].SubItems[1].Text));
                values.Add(new Selbera.NPOI.Excel.NPOIValue(Index + DataExcelRowIndex - 1, 1, rows[Index].SubItems[2].Text));
                values.Add(new Selbera.NPOI.Excel.NPOIValue(Index + DataExcelRowIndex - 1, 2, rows[Index].SubItems[3].Text));
                values.Add(new Selbera.NPOI.Excel.NPOIValue(Index + DataExcelRowIndex - 1, 3, rows[Index].SubItems[4].Text));
                values.Add(new Selbera.NPOI.Excel.NPOIValue(Index + DataExcelRowIndex - 1, 4, rows[Index].SubItems[5].Text));
                // Sheet column 5 takes SubItems[7], the interval. The per-row temperature unit in
                // SubItems[6] is not written, because the unit is in the header cell set above.
                values.Add(new Selbera.NPOI.Excel.NPOIValue(Index + DataExcelRowIndex - 1, 5, rows[Index].SubItems[7].Text));
            }
            // "Certificate" must be the sheet name in the template.
            excel.SetDataByLocation(values, "Certificate");

            if (Path.GetExtension(saveDialog.FileName).Equals(".pdf")) {
                // PDF output goes through an .xls with the same path and name. An existing .xls of
                // that name is overwritten and then deleted.
                string xlsFileName = Path.ChangeExtension(saveDialog.FileName, "xls");
                excel.WriteToFile(xlsFileName);
                torlaRia.Main.Base.ExportHelper.XLSConvertToPDF(xlsFileName, saveDialog.FileName);
                // This is a short pause before deleting the intermediate .xls after conversion.
                Thread.Sleep(100);
                File.Delete(xlsFileName);
            }
            else {
                excel.WriteToFile(saveDialog.FileName);
            }
            // This text is replaced by Ready a few lines later, after Process.Start returns or
            // fails.
            toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("ExportAll_Successfully");
            // Opening the exported file is best effort, and any failure is ignored.
            try {
                // Starting a file path opens it in the program associated with its extension.
                Process.Start(saveDialog.FileName);
            }
            catch {
            }
            toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("Ready");
        }

        /// <summary>
        /// The points come from the list text through GetPointList, not from btnChart.Tag. The
        /// chart window is modal and receives the instrument.
        /// </summary>
        private void btnChart_Click(object sender, EventArgs e) {
            Curve curve = new Curve(GetPointList(), instrument);
            curve.ShowDialog();
        }

        /// <summary>
        /// Progress handler, attached only while btnUpload_Click runs GetLoggingFile.
        /// </summary>
        private void g_DataReceiveEvent(double percent) {
            // ProgressBar.Value throws outside Minimum..Maximum, which is set to 0..100, so the
            // percent is clamped first. For example, 104.7 shows as 100 and "100%".
            if (percent >= 100) percent = 100;
            if (percent < 0) percent = 0;
            pgBarPercent.Value = (int)percent;
            // F0 rounds but the int cast truncates, so 99.6 shows as "100%" while the bar sits at
            // 99.
            lblPercent.Text = string.Format("{0}%", percent.ToString("F0"));
        }
        #endregion

        #region 线程相关
        /// <summary>
        /// 刷新记录状态
        /// </summary>
        /// <param name="param"></param>
        private void RefreshUI(object param) {
            // Invoke blocks this thread until the delegate has finished. An exception thrown
            // inside the delegate is rethrown here and logged by the catch, as is a failure to
            // invoke on a closed form.
            try {
                // All device calls and label updates run inside Invoke on the UI thread. The
                // background thread only queues this work and waits for it.
                this.Invoke(new MethodInvoker(() => {
                    this.Cursor = Cursors.WaitCursor;
                    iDPG dpg = instrument as iDPG;
                    // The two device reads come before any label is set, so if either throws, no
                    // label changes.
                    DataLogState state = dpg.GetLoggingStatue();
                    string rtcDateTime = dpg.GetRTCDateTime().ToString();
                    lblState.Text = state.LogState;
                    // An interval of 60 shows as "60 S".
                    lblInterval.Text = string.Format("{0} S", state.Interval);
                    lblCapacity.Text = state.Capacity;
                    lblDataCounts.Text = state.DataCounts.ToString();
                    lblDateTime.Text = rtcDateTime;
                }));
            }
            catch (Exception ex) {
                LogWrapper.Exception(ex);
            }
            finally {
                // The cursor is reset even when reading the state throws. The exception is only
                // logged.
                try {
                    // If the form has already closed, this Invoke throws as well, and the inner
                    // catch only logs it.
                    this.Invoke(new MethodInvoker(() => {
                        this.Cursor = Cursors.Arrow;
                    }));
                }
                catch (Exception ex) {
                    LogWrapper.Exception(ex);
                }
            }
        }
        #endregion

        /// <summary>
        /// This rebuilds chart points by parsing the list text back with the current culture. It
        /// depends on the column order set in btnUpload_Click and throws if a cell does not parse.
        /// </summary>
        public List<PressureData> GetPointList() {
            // An empty list, for example before any upload, gives an empty point list.
            List<PressureData> points = new List<PressureData>();
            for (int Index = 0; Index < lstLoggingFile.Items.Count; Index++) {
                var subItems = lstLoggingFile.Items[Index].SubItems;
                // SubItems 2 to 7 map to time, pressure, pressure unit, temperature, temperature
                // unit and interval. The row number in column 1 is not used.
                PressureData point = new PressureData(
                    DateTime.Parse(subItems[2].Text),
                    float.Parse(subItems[3].Text),
                    subItems[4].Text,
                    float.Parse(subItems[5].Text),
                    subItems[6].Text,
                    int.Parse(subItems[7].Text));
                points.Add(point);
            }
            return points;
        }

        /// <summary>
        /// With no button checked it also returns ℃. These exact strings are what the upload switch
        /// compares against.
        /// </summary>
        private string GetCurrentTemperatureUnit() {
            if (rbtF.Checked) return "℉";
            else if (rbtK.Checked) return "K";
            else return "℃";
        }

        /// <summary>
        /// Calls through idpgInstrument for the custom factor are serialized on lockobj.
        /// </summary>
        private double GetCustomUnitFactor() {
            lock (lockobj) {
                // idpgInstrument is not null here, because InitializeUI hard-casts the same object
                // to iDPG and would have thrown otherwise.
                return idpgInstrument.GetCustomUnitFactor();
            }
        }

        /// <summary>
        /// "UC" or "C", in any case, selects the custom-factor conversion. The rows are then
        /// labelled "UC".
        /// </summary>
        private bool IsCustomeUnit() {
            // SelectedItem is null when nothing is selected, for example with an empty unit list,
            // and ToString then throws.
            string unit = cboUnit.SelectedItem.ToString().ToUpper();
            // "uc", "Uc" and "c" all match after ToUpper, but a name such as "UCX" does not.
            return unit.Equals("UC") || unit.Equals("C");
        }

        /// <summary>
        /// Only the named themes have their own colors, and any other name, including "Azure",
        /// takes the default branch.
        /// </summary>
        public void SetStyle(string Name) {
            // In Dark and Nature this local value is passed to SetBase as the halo color. The
            // other cases pass a literal.
            Color ForeColor = Color.White;
            switch (Name) {
                case "Dark":
                    this.BackColor = Color.FromArgb(88, 77, 69);
                    ForeColor = Color.FromArgb(200, 200, 200);
                    // Every base passed in this switch keeps R at least 24, G at least 8 and B at
                    // most 243, which SetBase's uncaught back-color lines need. The default's blue
                    // of 242 is one below that limit.
                    SetBase(87, 61, 53, ForeColor);
                    break;
                case "Nature":
                    this.BackColor = Color.FromArgb(78, 127, 52);
                    ForeColor = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, ForeColor);
                    break;
                case "Dawn":
                    this.BackColor = Color.FromArgb(177, 108, 45);
                    SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;
                case "Corn":
                    this.BackColor = Color.FromArgb(230, 193, 106);
                    SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;
                case "Chocolate":
                    this.BackColor = Color.FromArgb(87, 54, 34);
                    SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;
                case "Navy":
                    this.BackColor = Color.FromArgb(88, 121, 169);
                    SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;
                case "Ice":
                    this.BackColor = Color.FromArgb(235, 243, 236);
                    SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));
                    break;
                case "Vanilla":
                    this.BackColor = Color.FromArgb(233, 243, 213);
                    SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));
                    break;
                case "Canela":
                    this.BackColor = Color.FromArgb(235, 226, 197);
                    SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));
                    break;
                case "Cake":
                    this.BackColor = Color.FromArgb(235, 213, 197);
                    SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));
                    break;
                default:
                    this.BackColor = Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }

        /// <summary>
        /// The base color drives every ribbon control. A dark base, with brightness below 0.5, gets
        /// text 76/71/66 lighter, and a light base gets text 96/91/86 darker. The default (215,
        /// 227, 242) has brightness about 0.90, so its text is (119, 136, 156).
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor) {
            // Only colors are set between SuspendLayout and ResumeLayout(false), so no layout pass
            // is forced at the end.
            this.SuspendLayout();

            // Only panel1's direct children are matched at this level, and a child that is neither
            // a TabStrip nor a TabPageSwitcher is left unchanged.
            foreach (Control C in panel1.Controls) {
                // This is an exact type match, so subclasses of these ribbon types are not
                // restyled.
                if (typeof(RibbonStyle.TabStrip) == C.GetType()) {
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)C).Renderer).HaloColor = HaloColor;
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)C).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    for (int i = 0; i < ((RibbonStyle.TabStrip)C).Items.Count; i++) {
                        RibbonStyle.Tab T = (RibbonStyle.Tab)((RibbonStyle.TabStrip)C).Items[i];
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5) {

                            // Color.FromArgb throws when a component leaves 0..255. The catch then
                            // uses near-white on dark bases and near-black on light ones.
                            try {
                                // The Dark base (87, 61, 53) has brightness of about 0.27, so tab
                                // text becomes (163, 132, 119).
                                T.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch {
                                T.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else {
                            try {
                                T.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch {
                                // This fallback runs when a light base has a red below 96, a green
                                // below 91 or a blue below 86.
                                T.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    // This line has no catch, so it needs R ≥ 24, G ≥ 8 and B ≤ 243 or FromArgb
                    // throws. The default gives (191, 219, 254).
                    C.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                // A separate if rather than else. A control has only one runtime type, so at most
                // one of the two branches runs.
                if (typeof(RibbonStyle.TabPageSwitcher) == C.GetType()) {
                    C.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control C1 in C.Controls) {
                        // Pages take the base unchanged for both BaseColor and BaseColorOn, while
                        // panels below get a lighter BaseColorOn.
                        if (typeof(RibbonStyle.TabStripPage) == C1.GetType()) {
                            ((RibbonStyle.TabStripPage)C1).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonStyle.TabStripPage)C1).BaseColorOn = Color.FromArgb(R, G, B);
                            foreach (Control C2 in C1.Controls) {
                                if (typeof(RibbonStyle.TabPanel) == C2.GetType()) {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5) {

                                        try {
                                            C2.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch {
                                            C2.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else {
                                        try {
                                            C2.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch {
                                            C2.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    ((RibbonStyle.TabPanel)C2).BaseColor = Color.FromArgb(R, G, B);
                                    ((RibbonStyle.TabPanel)C2).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    // Only RibbonButtons placed directly in a TabPanel are
                                    // restyled. btnChart, btnExport and btnRefresh in tabLogging
                                    // qualify, while groupBox4 and its children are not reached.
                                    foreach (Control C3 in C2.Controls) {
                                        if (typeof(RibbonStyle.RibbonButton) == C3.GetType()) {
                                            ((RibbonStyle.RibbonButton)C3).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonStyle.RibbonButton RB = (RibbonStyle.RibbonButton)C3;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5) {
                                                try {
                                                    RB.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch {
                                                    RB.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else {
                                                try {
                                                    RB.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch {
                                                    RB.ForeColor = Color.FromArgb(10, 10, 10);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The container holds contextMenuStrip1, which is not in any Controls collection, so it is
        /// released here. The base form disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        /// <summary>
        /// Creates and nests the controls and takes most captions, sizes and positions from the
        /// form's localized resources. It also fixes the list column order that upload, export and
        /// GetPointList index by position, checks rbtC, limits nudInterval to 1..99999 and wires
        /// the click handlers. contextMenuStrip1 and its items get no handlers here.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dpgInstrument));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelTest = new System.Windows.Forms.Panel();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.btnStop = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbtK = new System.Windows.Forms.RadioButton();
            this.rbtF = new System.Windows.Forms.RadioButton();
            this.rbtC = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboUnit = new System.Windows.Forms.ComboBox();
            this.lblIntervalUnit = new System.Windows.Forms.Label();
            this.nudInterval = new System.Windows.Forms.NumericUpDown();
            this.lblPercent = new System.Windows.Forms.Label();
            this.pgBarPercent = new System.Windows.Forms.ProgressBar();
            this.btnInterval = new System.Windows.Forms.Button();
            this.btnDeleteData = new System.Windows.Forms.Button();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnLogging = new System.Windows.Forms.Button();
            this.gbState = new System.Windows.Forms.GroupBox();
            this.lblDateTime = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.lblDataCounts = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.lblCapacity = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblInterval = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblState = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lstLoggingFile = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.colNo = new System.Windows.Forms.ColumnHeader();
            this.colDateTime = new System.Windows.Forms.ColumnHeader();
            this.colPressureValue = new System.Windows.Forms.ColumnHeader();
            this.colPressureUnit = new System.Windows.Forms.ColumnHeader();
            this.colTemperature = new System.Windows.Forms.ColumnHeader();
            this.colTempUnit = new System.Windows.Forms.ColumnHeader();
            this.colInterval = new System.Windows.Forms.ColumnHeader();
            this.tabLogging = new RibbonStyle.TabPanel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dtEnd = new System.Windows.Forms.DateTimePicker();
            this.dtStart = new System.Windows.Forms.DateTimePicker();
            this.btnChart = new RibbonStyle.RibbonButton();
            this.btnExport = new RibbonStyle.RibbonButton();
            this.btnRefresh = new RibbonStyle.RibbonButton();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tab1 = new RibbonStyle.Tab();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVerify = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelTest.SuspendLayout();
            this.gbSettings.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
            this.gbState.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabLogging.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.tabPageSwitcher1);
            this.panel1.Controls.Add(this.tabInstrument);
            this.panel1.Name = "panel1";
            //
            // tabPageSwitcher1
            //
            resources.ApplyResources(this.tabPageSwitcher1, "tabPageSwitcher1");
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage4);
            this.tabPageSwitcher1.Name = "tabPageSwitcher1";
            this.tabPageSwitcher1.SelectedTabStripPage = this.tabStripPage1;
            this.tabPageSwitcher1.TabStrip = this.tabInstrument;
            //
            // tabStripPage1
            //
            resources.ApplyResources(this.tabStripPage1, "tabStripPage1");
            this.tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage1.Caption = "";
            this.tabStripPage1.Controls.Add(this.panel2);
            this.tabStripPage1.Controls.Add(this.tabLogging);
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = 255;
            this.tabStripPage1.Speed = 8;
            //
            // panel2
            //
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.panelTest);
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Name = "panel2";
            //
            // panelTest
            //
            resources.ApplyResources(this.panelTest, "panelTest");
            this.panelTest.Controls.Add(this.gbSettings);
            this.panelTest.Controls.Add(this.gbState);
            this.panelTest.Name = "panelTest";
            //
            // gbSettings
            //
            resources.ApplyResources(this.gbSettings, "gbSettings");
            this.gbSettings.Controls.Add(this.btnStop);
            this.gbSettings.Controls.Add(this.groupBox3);
            this.gbSettings.Controls.Add(this.groupBox1);
            this.gbSettings.Controls.Add(this.lblIntervalUnit);
            this.gbSettings.Controls.Add(this.nudInterval);
            this.gbSettings.Controls.Add(this.lblPercent);
            this.gbSettings.Controls.Add(this.pgBarPercent);
            this.gbSettings.Controls.Add(this.btnInterval);
            this.gbSettings.Controls.Add(this.btnDeleteData);
            this.gbSettings.Controls.Add(this.btnUpload);
            this.gbSettings.Controls.Add(this.btnLogging);
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.TabStop = false;
            //
            // btnStop
            //
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.Name = "btnStop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            //
            // groupBox3
            //
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.rbtK);
            this.groupBox3.Controls.Add(this.rbtF);
            this.groupBox3.Controls.Add(this.rbtC);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            //
            // rbtK
            //
            resources.ApplyResources(this.rbtK, "rbtK");
            this.rbtK.Name = "rbtK";
            this.rbtK.UseVisualStyleBackColor = true;
            //
            // rbtF
            //
            resources.ApplyResources(this.rbtF, "rbtF");
            this.rbtF.Name = "rbtF";
            this.rbtF.UseVisualStyleBackColor = true;
            //
            // rbtC
            //
            resources.ApplyResources(this.rbtC, "rbtC");
            this.rbtC.Checked = true;
            this.rbtC.Name = "rbtC";
            this.rbtC.TabStop = true;
            this.rbtC.UseVisualStyleBackColor = true;
            //
            // groupBox1
            //
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cboUnit);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // cboUnit
            //
            resources.ApplyResources(this.cboUnit, "cboUnit");
            this.cboUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUnit.FormattingEnabled = true;
            this.cboUnit.Name = "cboUnit";
            //
            // lblIntervalUnit
            //
            resources.ApplyResources(this.lblIntervalUnit, "lblIntervalUnit");
            this.lblIntervalUnit.Name = "lblIntervalUnit";
            //
            // nudInterval
            //
            resources.ApplyResources(this.nudInterval, "nudInterval");
            this.nudInterval.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.nudInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudInterval.Name = "nudInterval";
            this.nudInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // lblPercent
            //
            resources.ApplyResources(this.lblPercent, "lblPercent");
            this.lblPercent.Name = "lblPercent";
            //
            // pgBarPercent
            //
            resources.ApplyResources(this.pgBarPercent, "pgBarPercent");
            this.pgBarPercent.Name = "pgBarPercent";
            //
            // btnInterval
            //
            resources.ApplyResources(this.btnInterval, "btnInterval");
            this.btnInterval.Name = "btnInterval";
            this.btnInterval.UseVisualStyleBackColor = true;
            this.btnInterval.Click += new System.EventHandler(this.btnInterval_Click);
            //
            // btnDeleteData
            //
            resources.ApplyResources(this.btnDeleteData, "btnDeleteData");
            this.btnDeleteData.Name = "btnDeleteData";
            this.btnDeleteData.UseVisualStyleBackColor = true;
            this.btnDeleteData.Click += new System.EventHandler(this.btnDelete_Click);
            //
            // btnUpload
            //
            resources.ApplyResources(this.btnUpload, "btnUpload");
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            //
            // btnLogging
            //
            resources.ApplyResources(this.btnLogging, "btnLogging");
            this.btnLogging.Name = "btnLogging";
            this.btnLogging.UseVisualStyleBackColor = true;
            this.btnLogging.Click += new System.EventHandler(this.btnLogging_Click);
            //
            // gbState
            //
            resources.ApplyResources(this.gbState, "gbState");
            this.gbState.Controls.Add(this.lblDateTime);
            this.gbState.Controls.Add(this.label19);
            this.gbState.Controls.Add(this.lblDataCounts);
            this.gbState.Controls.Add(this.label17);
            this.gbState.Controls.Add(this.lblCapacity);
            this.gbState.Controls.Add(this.label15);
            this.gbState.Controls.Add(this.lblInterval);
            this.gbState.Controls.Add(this.label13);
            this.gbState.Controls.Add(this.lblState);
            this.gbState.Controls.Add(this.label6);
            this.gbState.Name = "gbState";
            this.gbState.TabStop = false;
            //
            // lblDateTime
            //
            resources.ApplyResources(this.lblDateTime, "lblDateTime");
            this.lblDateTime.Name = "lblDateTime";
            //
            // label19
            //
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            //
            // lblDataCounts
            //
            resources.ApplyResources(this.lblDataCounts, "lblDataCounts");
            this.lblDataCounts.Name = "lblDataCounts";
            //
            // label17
            //
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            //
            // lblCapacity
            //
            resources.ApplyResources(this.lblCapacity, "lblCapacity");
            this.lblCapacity.Name = "lblCapacity";
            //
            // label15
            //
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            //
            // lblInterval
            //
            resources.ApplyResources(this.lblInterval, "lblInterval");
            this.lblInterval.Name = "lblInterval";
            //
            // label13
            //
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            //
            // lblState
            //
            resources.ApplyResources(this.lblState, "lblState");
            this.lblState.Name = "lblState";
            //
            // label6
            //
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            //
            // groupBox2
            //
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.lstLoggingFile);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            //
            // lstLoggingFile
            //
            resources.ApplyResources(this.lstLoggingFile, "lstLoggingFile");
            this.lstLoggingFile.AutoArrange = false;
            this.lstLoggingFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstLoggingFile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader5,
                this.colNo,
                this.colDateTime,
                this.colPressureValue,
                this.colPressureUnit,
                this.colTemperature,
                this.colTempUnit,
                this.colInterval});
            this.lstLoggingFile.GridLines = true;
            this.lstLoggingFile.HideSelection = false;
            this.lstLoggingFile.Name = "lstLoggingFile";
            this.lstLoggingFile.UseCompatibleStateImageBehavior = false;
            this.lstLoggingFile.View = System.Windows.Forms.View.Details;
            //
            // columnHeader5
            //
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            //
            // colNo
            //
            resources.ApplyResources(this.colNo, "colNo");
            //
            // colDateTime
            //
            resources.ApplyResources(this.colDateTime, "colDateTime");
            //
            // colPressureValue
            //
            resources.ApplyResources(this.colPressureValue, "colPressureValue");
            //
            // colPressureUnit
            //
            resources.ApplyResources(this.colPressureUnit, "colPressureUnit");
            //
            // colTemperature
            //
            resources.ApplyResources(this.colTemperature, "colTemperature");
            //
            // colTempUnit
            //
            resources.ApplyResources(this.colTempUnit, "colTempUnit");
            //
            // colInterval
            //
            resources.ApplyResources(this.colInterval, "colInterval");
            //
            // tabLogging
            //
            resources.ApplyResources(this.tabLogging, "tabLogging");
            this.tabLogging.BackColor = System.Drawing.Color.Transparent;
            this.tabLogging.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabLogging.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabLogging.Caption = "";
            this.tabLogging.Controls.Add(this.groupBox4);
            this.tabLogging.Controls.Add(this.btnChart);
            this.tabLogging.Controls.Add(this.btnExport);
            this.tabLogging.Controls.Add(this.btnRefresh);
            this.tabLogging.Name = "tabLogging";
            this.tabLogging.Opacity = 255;
            this.tabLogging.Speed = 1;
            //
            // groupBox4
            //
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.dtEnd);
            this.groupBox4.Controls.Add(this.dtStart);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // dtEnd
            //
            resources.ApplyResources(this.dtEnd, "dtEnd");
            this.dtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtEnd.Name = "dtEnd";
            //
            // dtStart
            //
            resources.ApplyResources(this.dtStart, "dtStart");
            this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtStart.Name = "dtStart";
            //
            // btnChart
            //
            resources.ApplyResources(this.btnChart, "btnChart");
            this.btnChart.BackColor = System.Drawing.Color.Transparent;
            this.btnChart.filename = null;
            this.btnChart.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnChart.FlatAppearance.BorderSize = 0;
            this.btnChart.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnChart.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnChart.folder = null;
            this.btnChart.Image = torlaRia.Properties.Resources.Powerpoint32x32;
            this.btnChart.img = torlaRia.Properties.Resources.Powerpoint32x32;
            this.btnChart.img_back = null;
            this.btnChart.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnChart.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnChart.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnChart.InfoComment = "Watch the last and critical error logs";
            this.btnChart.InfoImage = "";
            this.btnChart.InfoTitle = "Log Window";
            this.btnChart.Name = "btnChart";
            this.btnChart.UseVisualStyleBackColor = true;
            this.btnChart.Click += new System.EventHandler(this.btnChart_Click);
            //
            // btnExport
            //
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.BackColor = System.Drawing.Color.Transparent;
            this.btnExport.filename = null;
            this.btnExport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnExport.folder = null;
            this.btnExport.img = ((System.Drawing.Image)(resources.GetObject("btnExport.img")));
            this.btnExport.img_back = null;
            this.btnExport.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnExport.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnExport.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnExport.InfoComment = "Watch the last and critical error logs";
            this.btnExport.InfoImage = "";
            this.btnExport.InfoTitle = "Log Window";
            this.btnExport.Name = "btnExport";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            //
            // btnRefresh
            //
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.filename = null;
            this.btnRefresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnRefresh.folder = null;
            this.btnRefresh.img = ((System.Drawing.Image)(resources.GetObject("btnRefresh.img")));
            this.btnRefresh.img_back = null;
            this.btnRefresh.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnRefresh.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnRefresh.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnRefresh.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnRefresh.InfoImage = "diagram.png";
            this.btnRefresh.InfoTitle = "Set the main parameters";
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            //
            // tabStripPage4
            //
            resources.ApplyResources(this.tabStripPage4, "tabStripPage4");
            this.tabStripPage4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage4.Caption = "";
            this.tabStripPage4.Controls.Add(this.tabPanel4);
            this.tabStripPage4.Controls.Add(this.tabPanel1);
            this.tabStripPage4.Controls.Add(this.tabPanel2);
            this.tabStripPage4.Name = "tabStripPage4";
            this.tabStripPage4.Opacity = 255;
            this.tabStripPage4.Speed = 8;
            //
            // tabPanel4
            //
            resources.ApplyResources(this.tabPanel4, "tabPanel4");
            this.tabPanel4.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel4.Caption = "";
            this.tabPanel4.Name = "tabPanel4";
            this.tabPanel4.Opacity = 255;
            this.tabPanel4.Speed = 1;
            //
            // tabPanel1
            //
            resources.ApplyResources(this.tabPanel1, "tabPanel1");
            this.tabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel1.Caption = "";
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Opacity = 255;
            this.tabPanel1.Speed = 1;
            //
            // tabPanel2
            //
            resources.ApplyResources(this.tabPanel2, "tabPanel2");
            this.tabPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel2.Caption = "";
            this.tabPanel2.Name = "tabPanel2";
            this.tabPanel2.Opacity = 255;
            this.tabPanel2.Speed = 1;
            //
            // tabInstrument
            //
            resources.ApplyResources(this.tabInstrument, "tabInstrument");
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tab1});
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = null;
            this.tabInstrument.ShowItemToolTips = false;
            this.tabInstrument.TabOverlap = 0;
            //
            // tab1
            //
            resources.ApplyResources(this.tab1, "tab1");
            this.tab1.Checked = true;
            this.tab1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tab1.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            this.tab1.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tab1.Name = "tab1";
            this.tab1.TabStripPage = this.tabStripPage1;
            this.tab1.Click += new System.EventHandler(this.tab1_Click);
            //
            // contextMenuStrip1
            //
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuRemove,
                this.toolStripSeparator1,
                this.menuLoad,
                this.menuVerify});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            //
            // menuRemove
            //
            resources.ApplyResources(this.menuRemove, "menuRemove");
            this.menuRemove.Name = "menuRemove";
            //
            // toolStripSeparator1
            //
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            //
            // menuLoad
            //
            resources.ApplyResources(this.menuLoad, "menuLoad");
            this.menuLoad.Name = "menuLoad";
            //
            // menuVerify
            //
            resources.ApplyResources(this.menuVerify, "menuVerify");
            this.menuVerify.Name = "menuVerify";
            //
            // statusStrip1
            //
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            //
            // toolStripStatusLabel1
            //
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Spring = true;
            //
            // dpgInstrument
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dpgInstrument";
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelTest.ResumeLayout(false);
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
            this.gbState.ResumeLayout(false);
            this.gbState.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tabLogging.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabStripPage4.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
