/*
 * Windows Forms console for one pressure instrument. It shows model, serial number, version,
 * range, live pressure and optional temperature, and lets the user change pressure unit, digit
 * count, range, zero state and a display name. Device I/O runs off the UI thread, on worker
 * threads (RefreshUI, SaveConfigs) or on the System.Timers timer, and control updates from those
 * threads go through Invoke. Load starts RefreshUI, which reads the device, fills the panel and
 * starts the timer; the timer then polls pressure every 100 ms while online and probes for the
 * device every 2 s while offline. The settings button and a range change run SaveConfigs, which
 * writes under lockobj and always ends by rerunning RefreshUI.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RibbonStyle;
using Selbera.Comm.Devices;
using Selbera.Comm.Data.CDP;
using Selbera.Core.Extensions;
using Selbera.Domain;
using Selbera.Domain.Topologies;
using SysTimer = System.Timers.Timer;
using Selbera.Comm.Core;
using Selbera.Domain.Mechanics;
using Selbera.Domain.Thermology;
using Selbera.Domain.DataProcessing;
using System.Drawing;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument {
    public partial class DPSEXInstrumentConsole : Form {

        #region Fields

        /// <summary>
        /// Set with an `as` cast in the constructor, so it is null when the passed instrument is
        /// not an iDPSEX.
        /// </summary>
        iDPSEX instrument = null;
        /// <summary>
        /// Taken around zero, cancel-zero and SaveConfigs device writes so those commands do not
        /// interleave with each other.
        /// </summary>
        object lockobj = new object();
        /// <summary>
        /// Holds the most recently started RefreshUI or SaveConfigs thread; FormClosing refuses to
        /// close while it is alive.
        /// </summary>
        Thread thrRefresh = null;
        /// <summary>
        /// Reset in the polling callback once more than 60 seconds have passed since the stored
        /// time.
        /// </summary>
        DateTime dtLastRefresh = DateTime.Now;
        private string gaugeName;
        private int _DecimalDigits = 0;
        #endregion

        /// <summary>
        /// Current range used to pick display digits and to colour out-of-range readings red;
        /// RefreshRange and the range combo replace it.
        /// </summary>
        public Selbera.Domain.Mechanics.PressureRange PressureRange { get; set; }

        /// <summary>
        /// Ranges read from the device in the current pressure unit; the range combo items are
        /// built from it in the same order, so a combo index maps straight to a list index.
        /// </summary>
        public List<PressureRange> PressureRangeList { get; set; }

        /// <summary>
        /// Display resolution, restored from the profile and mapped to the 5/6/7 radio buttons; 7
        /// until a saved value overrides it.
        /// </summary>
        private int _Resolution = 7;
        public int Resolution {
            get {
                return _Resolution;
            }
            set {
                _Resolution = value;
            }
        }

        public int DecimalDigits {
            get {
                return _DecimalDigits;
            }
            set {
                _DecimalDigits = value;
            }
        }
        /// <summary>
        /// Polling timer; its Elapsed handler runs on a thread-pool thread, and it is only started
        /// at the end of RefreshUI.
        /// </summary>
        System.Timers.Timer timer1 = new System.Timers.Timer(2000);
        /// <summary>
        /// Target temperature unit text, parsed with TemperatureUnit.Parse whenever the temperature
        /// combo has text.
        /// </summary>
        public string TemperUnit = "°C";
        /// <summary>
        /// When false, each timer tick probes IsExist before reading; a failed read or refresh sets
        /// it back to false.
        /// </summary>
        public bool IsOnline { get; set; } = false;//是否在线
        /// <summary>
        /// Controls whether the timer also reads temperature; toggled by the show and hide buttons.
        /// </summary>
        public bool IsShowTemp { get; set; } = true;
        public DPSEXInstrumentConsole(iInstrument inst) {
            instrument = inst as iDPSEX;

            // InitializeComponent must come first because InitializeUI moves, hides and fills
            // designer controls.
            InitializeComponent();

            InitializeUI(inst);
        }

        private void tab1_Click(object sender, EventArgs e) {
            if (tabInstrument.SelectedTab.Equals(tabSetting)) {
            }
        }

        private void Timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
            // The timer is stopped for the whole callback and restarted in finally, so ticks never
            // overlap even when a device read takes longer than the interval.
            timer1.Stop();
            try {
                // While offline only a presence probe is made; the return still passes through
                // finally, so the timer restarts with the slower 2000 ms interval.
                if (this.IsDisposed || (!IsOnline)) {
                    IsOnline = instrument.IsExist();
                    if (!IsOnline) {
                        timer1.Interval = 2000;
                        return;
                    }
                }
                // Online polling runs every 100 ms; after an exception below IsOnline becomes
                // false, so the next tick probes IsExist and drops to 2000 ms if the device is
                // gone.
                timer1.Interval = 100;
                Pressure pressure = instrument.GetPressureStruct();
                Debug.WriteLine(string.Format("{0}:更新压力值{1}", DateTime.Now.ToString("yyyy-MM-dd:HH:mm:ss.fff"), pressure));
                // When temperature is hidden this default value is never read, because the UI
                // block also checks IsShowTemp.
                Temperature tempture = new Temperature();
                if (IsShowTemp)
                    tempture = instrument.GetTemperature();
                // Digits depend on the range, the reading's unit and Resolution, so changing any
                // of them changes how many decimals the label shows.
                int pDigits = DataLengthRound.GetDigits(PressureRange, pressure.Unit.Value, Resolution);
                var presssureUnit = pressure.Unit.Symbol;
                // Invoke blocks this timer thread until the labels are updated, and the restart in
                // finally waits for it.
                this.Invoke(new MethodInvoker(() => {
                    try {
                        // Rounds to pDigits and formats with the same number of fixed decimals, so
                        // trailing zeros are kept, e.g. 3 digits always shows three decimals.
                        lblPressure.Text = pressure.Value.Round(pDigits).ToString("f{0}".FormatWith(pDigits));
                        // Only readings strictly beyond a bound turn red; a value equal to
                        // LowerValue or UpperValue stays black.
                        if (pressure.Value > PressureRange.UpperValue || pressure.Value < PressureRange.LowerValue)
                            lblPressure.ForeColor = Color.Red;
                        else
                            lblPressure.ForeColor = Color.Black;
                        lblPressureUnit.Text = presssureUnit;
                        if (IsShowTemp) {
                            // With the temperature combo empty the device value and unit are shown
                            // unchanged; otherwise both are converted to TemperUnit.
                            lblTemperature.Text = string.IsNullOrEmpty(cbxTemperatureUnit.Text) ? tempture.Value.ToString()
                            : tempture.ToUnit(TemperatureUnit.Parse(TemperUnit)).Value.ToString();
                            lblTemperatureUnit.Text = string.IsNullOrEmpty(cbxTemperatureUnit.Text) ? tempture.Unit.Symbol
                                : tempture.ToUnit(TemperatureUnit.Parse(TemperUnit)).Unit.ToString();
                        }
                        if ((DateTime.Now - dtLastRefresh).TotalSeconds > 60) {
                            dtLastRefresh = DateTime.Now;
                        }
                    } catch (Exception ex) {
                        // Errors while updating labels are logged here and do not mark the device
                        // offline.
                        LogWrapper.Exception(ex);
                    }
                }));
            } catch (Exception ex) {
                LogWrapper.Exception(ex);
                // Any device read failure makes the next tick take the presence-probe path.
                IsOnline = false;
            } finally {
                // Once the form is disposed the timer is not restarted, and the device connection
                // is closed if still open.
                if (!IsDisposed) {
                    timer1.Start();
                } else {
                    if (instrument.DeviceInstance.Connected) {
                        instrument.DeviceInstance.Close();
                    }
                }
            }
        }

        #region Events

        private void dpgConsole_Load(object sender, EventArgs e) {
            // RefreshUI takes an object parameter, so it binds to the parameterized thread start
            // and receives null; IsBackground keeps the thread from holding the process open.
            thrRefresh = new Thread(RefreshUI);
            thrRefresh.IsBackground = true;
            thrRefresh.Start();
        }

        private void dpgInstrumentConsole_FormClosing(object sender, FormClosingEventArgs e) {
            // Closing is cancelled while a refresh or save thread runs, because those threads
            // Invoke into the form; the user has to close again afterwards.
            if (thrRefresh != null && thrRefresh.IsAlive) {
                e.Cancel = true;
                return;
            }
            // The handler is detached before disposal so a pending tick does not touch disposed
            // controls.
            timer1.Elapsed -= Timer1_Elapsed;
            instrument.DeviceInstance.Close();
            Dispose();
            timer1.Dispose();
        }

        private void cbxPressureUnit_SelectedIndexChanged(object sender, EventArgs e) {
            if (cbxPressureUnit.SelectedItem != null && !string.IsNullOrEmpty(cbxPressureUnit.Text)) {
            }
        }

        private void btnRefreshAll_Click(object sender, EventArgs e) {
            // This handler already runs on the UI thread, so Invoke here executes the lambda
            // directly.
            this.Invoke(new MethodInvoker(() => {
                this.Cursor = Cursors.WaitCursor;
                pnlInfo.Enabled = false;
            }));
            // On failure the cursor and panel are restored here, because no worker thread is
            // started to restore them.
            if (!instrument.IsExist()) {
                IsOnline = false;
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Cursor = Cursors.Arrow;
                pnlInfo.Enabled = true;
                return;
            }
            IsOnline = true;
            // RefreshUI re-enables the panel and restores the cursor when it finishes.
            thrRefresh = new Thread(RefreshUI);
            thrRefresh.IsBackground = true;
            thrRefresh.Start();
        }

        private void btnCancelZero_Click(object sender, EventArgs e) {
            try {
                // The finally block restores the cursor and panel on every path, including the
                // early return after a failed presence check.
                this.Invoke(new MethodInvoker(() => {
                    this.Cursor = Cursors.WaitCursor;
                    pnlInfo.Enabled = false;
                }));
                if (!instrument.IsExist()) {
                    IsOnline = false;
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                IsOnline = true;
                // The message box is shown while lockobj is held, so a SaveConfigs thread waits
                // until the user dismisses it.
                lock (lockobj) {
                    if (instrument.ResetZeroFunction()) {
                        MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    } else {
                        MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            } finally {
                this.Cursor = Cursors.Arrow;
                pnlInfo.Enabled = true;
            }
        }

        /// <summary>
        /// Same flow as cancel-zero but sends SetZeroFunction instead of ResetZeroFunction.
        /// </summary>
        private void btnZero_Click(object sender, EventArgs e) {
            try {
                this.Invoke(new MethodInvoker(() => {
                    this.Cursor = Cursors.WaitCursor;
                    pnlInfo.Enabled = false;
                }));
                if (!instrument.IsExist()) {
                    IsOnline = false;
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                IsOnline = true;
                lock (lockobj) {
                    if (instrument.SetZeroFunction()) {
                        MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    } else {
                        MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            } finally {
                this.Cursor = Cursors.Arrow;
                pnlInfo.Enabled = true;
            }
        }

        /// <summary>
        /// Also called from the range combo after it changes PressureRange, so a range pick saves
        /// settings and triggers a full refresh.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e) {
            this.Invoke(new MethodInvoker(() => {
                this.Cursor = Cursors.WaitCursor;
                pnlInfo.Enabled = false;
            }));
            if (!instrument.IsExist()) {
                IsOnline = false;
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Cursor = Cursors.Arrow;
                pnlInfo.Enabled = true;
                return;
            }
            IsOnline = true;
            // SaveConfigs calls RefreshUI on this same thread, and RefreshUI restores the panel
            // and cursor.
            thrRefresh = new Thread(SaveConfigs);
            thrRefresh.IsBackground = true;
            thrRefresh.Start();
        }

        private void rbtnCustomName_Click(object sender, EventArgs e) {
            // The dialog opens with the current name; cancelling leaves the name, title and
            // profile unchanged.
            Rename rename = new Rename(gaugeName);
            if (rename.ShowDialog() == DialogResult.OK) {
                gaugeName = rename.name;
                // The title becomes "Model (name)", the same format InitializeUI uses.
                Text = "{0} ({1})".FormatWith(instrument.Model, gaugeName);
                // Stored per device under the GaugeName section keyed by serial number, which
                // InitializeUI reads back.
                iProfile.SetValue("GaugeName", instrument.SerialNumber, gaugeName, GlobalParameters.ProfileFilePath);
            }
        }

        #endregion

        #region Controls

        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e) {
            // SetStyle has no Azure case, so this applies the default palette.
            SetStyle("Azure");
        }

        #endregion

        /// <summary>
        /// Exact mirror of rbtHiddenTemp_Click: pressure labels move up 60 px and the pressure-unit
        /// row up 20 px. Only one of the two buttons is visible at a time, so the offsets cannot be
        /// applied twice in a row.
        /// </summary>
        private void rbtDisplayTemp_Click(object sender, EventArgs e) {
            labTemperature.Visible = lblTemperature.Visible = IsShowTemp = lblTemperatureUnit.Visible = true;
            label7.Top -= 60;
            lblPressure.Top -= 60;
            lblPressureUnit.Top -= 60;
            rbtDisplayTemp.Visible = false;
            rbtHiddenTemp.Visible = true;
            label4.Visible = true;
            cbxTemperatureUnit.Visible = true;
            label22.Top -= 20;
            cbxPressureUnit.Top -= 20;
            // Saves "1", so the next InitializeUI keeps the designer layout with temperature
            // shown.
            iProfile.SetValue("DPSEXSetting", "DisplayTemperature", "1", GlobalParameters.ProfileFilePath);
        }

        private void rbtHiddenTemp_Click(object sender, EventArgs e) {
            // Reverses rbtDisplayTemp_Click; InitializeUI applies the same shifts at startup, so
            // the designer positions are the temperature-shown layout.
            labTemperature.Visible = lblTemperature.Visible = IsShowTemp = lblTemperatureUnit.Visible = false;
            label7.Top += 60;
            lblPressure.Top += 60;
            lblPressureUnit.Top += 60;
            rbtDisplayTemp.Visible = true;
            rbtHiddenTemp.Visible = false;
            label4.Visible = false;
            cbxTemperatureUnit.Visible = false;
            label22.Top += 20;
            cbxPressureUnit.Top += 20;
            iProfile.SetValue("DPSEXSetting", "DisplayTemperature", "0", GlobalParameters.ProfileFilePath);
        }

        private void cbRangeList_SelectedIndexChanged(object sender, EventArgs e) {
            var combo = sender as ComboBox;
            if (combo != null) {
                // A change that leaves the selection on the current range's text is ignored. The
                // check on pnlInfo.Enabled skips events raised while RefreshRange refills the
                // list, since RefreshUI keeps the panel disabled until after RefreshRange.
                if (combo.SelectedItem.ToString() != RangeToString(PressureRange) && pnlInfo.Enabled) {
                    // Indexing works because RefreshRange builds the combo items from
                    // PressureRangeList in list order.
                    PressureRange = PressureRangeList[combo.SelectedIndex];
                    btnSettings_Click(sender, e);

                }
            }
        }

        #region Helpers

        private void InitializeUI(iInstrument inst) {
            string name;
            try {
                // All three profile reads share one try, so a non-numeric Resolution makes
                // int.Parse throw and leaves TemperUnit and the temperature layout at their
                // defaults.
                string res = iProfile.GetValue("DPSEXSetting", "Resolution", GlobalParameters.ProfileFilePath);
                if (!string.IsNullOrEmpty(res))
                    Resolution = int.Parse(res);
                res = iProfile.GetValue("DPSEXSetting", "TemperUnit", GlobalParameters.ProfileFilePath);
                if (!string.IsNullOrEmpty(res)) {
                    TemperUnit = res;
                    cbxTemperatureUnit.Text = res;
                }
                res = iProfile.GetValue("DPSEXSetting", "DisplayTemperature", GlobalParameters.ProfileFilePath);
                // A missing value or "0" hides temperature; any other value leaves the
                // temperature-shown designer layout.
                if ((!string.IsNullOrEmpty(res) && res.Equals("0")) || string.IsNullOrEmpty(res)) {
                    labTemperature.Visible = lblTemperature.Visible = IsShowTemp = lblTemperatureUnit.Visible = false;
                    label7.Top += 60;
                    lblPressure.Top += 60;
                    lblPressureUnit.Top += 60;
                    rbtDisplayTemp.Visible = true;
                    rbtHiddenTemp.Visible = false;
                    label4.Visible = false;
                    cbxTemperatureUnit.Visible = false;
                    label22.Top += 20;
                    cbxPressureUnit.Top += 20;
                }
            } catch (Exception ex) {
                LogWrapper.Exception(ex);
            }
            SetStyle("Azure");
            inst.DiscardString = null;
            this.tabSetting.Text = iResource.GetString("Form_DevieManage");
            // Only unit symbols without a parenthesis are offered in the pressure-unit combo.
            foreach (Unit u in UnitIDConverter.UnitCodeDictionary.Keys) {
                if (!u.Symbol.Contains("(")) {
                    cbxPressureUnit.Items.Add(u.Symbol);
                }
            }

            name = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            // Falls back to the serial number when no custom name has been saved for this device.
            gaugeName = string.IsNullOrEmpty(name) ? inst.SerialNumber : name;
            this.Text = "{0} ({1})".FormatWith(inst.Model, gaugeName);
            lblModel.Text = lblSN.Text = lblRange.Text = lblVersion.Text = "";
            cbRangeList.Items.Clear();
            // The timer is wired and stopped here; RefreshUI starts it after the first successful
            // or failed read.
            timer1.Elapsed += Timer1_Elapsed;
            timer1.Interval = 300;
            timer1.Stop();
        }

        #region RefreshUI

        /// <summary>
        /// Runs on a worker thread; all control access goes through Invoke. Polling is stopped
        /// while settings are read, and the timer is restarted at the end, also after a failed read.
        /// </summary>
        private void RefreshUI(object param) {
            try {
                this.Invoke(new MethodInvoker(() => {
                    this.Cursor = Cursors.WaitCursor;
                    timer1.Stop();
                    pnlInfo.Enabled = false;
                    tabLogging.Enabled = false;
                    instrument.DeviceInstance.Policy.RequestTimeOut = 500;
                    //蓝牙响应超时大一点
                    if (instrument.DeviceInstance.CommInstance.Settings is BLECommSettings || instrument.DeviceInstance.CommInstance.Settings is BLEDCommSettings) {
                        instrument.DeviceInstance.Policy.RequestTimeOut = 1000;
                    }
                    tsslPrompt.Text = iResource.GetString("Message_ReadingSettings");
                }));
                // Device reads happen on the worker thread, outside Invoke, so the UI stays
                // responsive; the range list is fetched in the pressure reading's unit.
                Pressure pStruct = instrument.GetPressureStruct();
                var tempture = instrument.GetTemperature();
                PressureRangeList = instrument.GetPressureRange(pStruct.Unit);
                this.Invoke(new MethodInvoker(() => {
                    // Values other than 5, 6 or 7 leave the designer default, rbtnDigit7 checked.
                    if (Resolution == 7)
                        rbtnDigit7.Checked = true;
                    if (Resolution == 6)
                        rbtnDigit6.Checked = true;
                    if (Resolution == 5)
                        rbtnDigit5.Checked = true;
                    lblModel.Text = instrument.Model;
                    lblSN.Text = instrument.SerialNumber;
                    lblVersion.Text = instrument.Version.Text;

                    // Must run before GetDigits below, because it sets PressureRange, e.g. to the
                    // first device range when none was chosen yet.
                    RefreshRange(pStruct.Unit);

                    int pDigit = DataLengthRound.GetDigits(PressureRange, pStruct.Unit.Value, Resolution);
                    lblPressure.Text = pStruct.Value.Round(pDigit).ToString("f{0}".FormatWith(pDigit));
                    if (pStruct.Value > PressureRange.UpperValue || pStruct.Value < PressureRange.LowerValue)
                        lblPressure.ForeColor = Color.Red;
                    else
                        lblPressure.ForeColor = Color.Black;
                    cbxPressureUnit.Text = pStruct.Unit.Symbol;
                    lblPressureUnit.Text = pStruct.Unit.Symbol;

                    lblTemperature.Text = string.IsNullOrEmpty(cbxTemperatureUnit.Text) ? tempture.Value.ToString()
                        : tempture.ToUnit(TemperatureUnit.Parse(TemperUnit)).Value.ToString();
                    // An empty temperature combo is filled with the Celsius symbol; otherwise it
                    // is set to the stored TemperUnit.
                    cbxTemperatureUnit.Text = string.IsNullOrEmpty(cbxTemperatureUnit.Text) ? TemperatureUnit.C.Symbol : TemperUnit;
                    lblTemperatureUnit.Text = string.IsNullOrEmpty(cbxTemperatureUnit.Text) ? tempture.Unit.Symbol
                        : tempture.ToUnit(TemperatureUnit.Parse(TemperUnit)).Unit.ToString();
                    pnlInfo.Enabled = true;
                    tabLogging.Enabled = true;
                    this.Cursor = Cursors.Arrow;
                    tsslPrompt.Text = iResource.GetString("Ready");
                    timer1.Start();
                }));
            } catch (Exception ex) {
                // The catch also covers exceptions raised inside the Invoke lambdas, which Invoke
                // rethrows on this thread.
                IsOnline = false;
                LogWrapper.Exception(ex);
                // This Invoke has its own try because the form may already be closing or disposed
                // when the read fails.
                try {
                    this.Invoke(new MethodInvoker(() => {
                        pnlInfo.Enabled = true;
                        tabLogging.Enabled = true;
                        this.Cursor = Cursors.Arrow;
                        tsslPrompt.Text = iResource.GetString("Ready");
                        // The timer is restarted even after a failed read; because IsOnline is now
                        // false, it probes for the device every 2 s.
                        timer1.Start();
                    }));
                } catch (Exception ex2) {
                    LogWrapper.Exception(ex2);
                }
            }
        }

        private void RefreshRange(Unit unit) {
            // With no range chosen yet the first device range is taken, so an empty
            // PressureRangeList makes First throw; a range already chosen is converted to the new
            // pressure unit.
            if (PressureRange.IsEmpty())
                PressureRange = PressureRangeList.First();
            else
                PressureRange = PressureRange.ToUnit(unit);
            // A combo is shown only when there is a real choice; with one range a plain label is
            // shown instead.
            if (PressureRangeList.Count > 1) {
                cbRangeList.Items.Clear();
                cbRangeList.Items.AddRange(PressureRangeList.Select(t => RangeToString(t)).ToArray());
                // Selection matches by formatted text, so a range formatted the same as another
                // selects the first match.
                cbRangeList.SelectedItem = RangeToString(PressureRange);
                lblRange.Visible = false;
                cbRangeList.Visible = true;
            } else {
                lblRange.Visible = true;
                cbRangeList.Visible = false;
            }
            // The label text is set in both branches so it always matches the current range.
            lblRange.Text = RangeToString(PressureRange);
        }

        string RangeToString(PressureRange pressure) {
            // Digits come from the upper bound's unit, and both bounds are rounded to that count;
            // the result is "(lower ~ upper)" followed directly by the unit symbol.
            int digit = DataLengthRound.GetDigits(pressure, pressure.Upper.Unit.Value, Resolution);
            return "({0} ~ {1}){2}".FormatWith(
            Math.Round(pressure.LowerValue, digit),
            Math.Round(pressure.UpperValue, digit),
            pressure.Unit.Symbol);
        }

        #endregion

        #region SaveConfigs

        private void SaveConfigs(object param) {
            try {
                string unitText = null, temperUnitText = null;
                bool digit7 = false, digit6 = false, digit5 = false;
                // Control values are copied into locals on the UI thread, because this method runs
                // on a worker thread.
                this.Invoke(new MethodInvoker(() => {
                    tsslPrompt.Text = iResource.GetString("Message_SavingSettings");
                    unitText = cbxPressureUnit.Text;
                    digit7 = rbtnDigit7.Checked;
                    digit6 = rbtnDigit6.Checked;
                    digit5 = rbtnDigit5.Checked;
                    temperUnitText = cbxTemperatureUnit.Text;
                }));
                lock (lockobj) {
                    var flag = instrument.SetCurrentUnit(unitText);
                    // The three radio buttons share one group box, so at most one flag is true.
                    if (digit7)
                        Resolution = 7;
                    if (digit6)
                        Resolution = 6;
                    if (digit5)
                        Resolution = 5;
                    TemperUnit = temperUnitText;
                    // Resolution and TemperUnit are persisted together with the device unit
                    // change, inside the same lock.
                    iProfile.SetValue("DPSEXSetting", "Resolution", Resolution.ToString(), GlobalParameters.ProfileFilePath);
                    iProfile.SetValue("DPSEXSetting", "TemperUnit", TemperUnit, GlobalParameters.ProfileFilePath);
                }
            } catch (Exception ex) {
                LogWrapper.Exception(ex);
            } finally {
                // After a short pause the refresh runs on this same thread, whether or not the
                // save failed, so the panel is re-read and re-enabled either way.
                Thread.Sleep(200);
                RefreshUI(null);
            }
        }

        #endregion

        #endregion

        #region cExp Color Themes

        /// <summary>
        /// Each case sets the form background and passes a base RGB and a highlight colour to
        /// SetBase; unknown names use the default palette.
        /// </summary>
        public void SetStyle(string Name) {
            Color H = Color.White;

            switch (Name) {
                case "Dark":
                this.BackColor = Color.FromArgb(88, 77, 69);
                H = Color.FromArgb(200, 200, 200);
                SetBase(87, 61, 53, H);
                break;

                case "Nature":
                this.BackColor = Color.FromArgb(78, 127, 52);
                H = Color.FromArgb(254, 209, 94);
                SetBase(73, 118, 46, H);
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

        public void SetBase(int R, int G, int B, Color HaloColor) {
            this.SuspendLayout();
            // Only direct children of panel1 are checked, and matches use exact types, so
            // subclasses of TabStrip or TabPageSwitcher are skipped.
            foreach (Control CC in panel1.Controls) {
                if (typeof(TabStrip) == CC.GetType()) {
                    ((TabStripProfessionalRenderer)((TabStrip)CC).Renderer).HaloColor = HaloColor;
                    ((TabStripProfessionalRenderer)((TabStrip)CC).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);

                    for (int i = 0; i <= ((TabStrip)CC).Items.Count - 1; i++) {

                        Tab T = (Tab)(((TabStrip)CC).Items[i]);
                        // GetBrightness is (max+min)/2 of the channels; the default base
                        // 215,227,242 gives (242+215)/510 ≈ 0.90, so tabs get the darker text
                        // 119,136,156.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5) {
                            try {
                                // Color.FromArgb throws when a channel leaves 0–255, and the catch
                                // falls back to near-white or near-black; none of the SetStyle
                                // presets reach the fallback.
                                T.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            } catch { T.ForeColor = Color.FromArgb(250, 250, 250); }
                        } else {
                            try {
                                T.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            } catch { T.ForeColor = Color.FromArgb(10, 10, 10); }
                        }
                    }

                    // For the default base this is 191,219,254; across all presets the largest B
                    // is 242, so B+12 stays within 255.
                    CC.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }

                if (typeof(TabPageSwitcher) == CC.GetType()) {
                    CC.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control cb in CC.Controls) {
                        if (typeof(TabStripPage) == cb.GetType()) {
                            ((TabStripPage)cb).BaseColor = Color.FromArgb(R, G, B);
                            ((TabStripPage)cb).BaseColorOn = Color.FromArgb(R, G, B);

                            foreach (Control cbd in cb.Controls) {

                                // Panels get the same light-or-dark text rule as the tabs, and
                                // their hover base is 16,11,6 brighter than the resting base.
                                if (typeof(TabPanel) == cbd.GetType()) {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5) {
                                        try {
                                            cbd.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        } catch { cbd.ForeColor = Color.FromArgb(250, 250, 250); }
                                    } else {
                                        try {
                                            cbd.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        } catch { cbd.ForeColor = Color.FromArgb(10, 10, 10); }
                                    }


                                    ((TabPanel)cbd).BaseColor = Color.FromArgb(R, G, B);
                                    ((TabPanel)cbd).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    foreach (Control cbdd in cbd.Controls) {
                                        // Only ribbon buttons directly inside a tab panel are
                                        // recoloured; their info colour is the plain base colour.
                                        if (typeof(RibbonButton) == cbdd.GetType()) {
                                            ((RibbonButton)cbdd).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonButton RBT = (RibbonButton)cbdd;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5) {
                                                try {
                                                    RBT.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                } catch { RBT.ForeColor = Color.FromArgb(250, 250, 250); }
                                            } else {
                                                try {
                                                    RBT.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                } catch { RBT.ForeColor = Color.FromArgb(10, 10, 10); }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Layout suspended at the start is resumed without an immediate layout pass.
            this.ResumeLayout(false);
        }

        #endregion

    }
}
