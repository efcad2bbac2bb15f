/*
 * Runs a console window for one gauge. The constructor fills the combo lists and disables some
 * groups based on the instrument version. Load starts RefreshUI on a background thread unless the
 * version is too old, in which case Shown warns and closes the form. RefreshUI marshals onto the
 * UI thread and reads model, status and every setting from the instrument into the controls. The
 * save button runs SaveParameter the same way: it pushes every control value back to the
 * instrument and then reloads through RefreshUI. A 500 ms timer, started when RefreshUI finishes
 * or when a handler re-enables it, polls pressure, peaks and temperature, and reads the battery at
 * most once a minute.
 */
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System;
using System.Collections.Generic;

using torlaRia.Main.Resource;
using Selbera.Log;
using torlaRia.Main.MyUserControl;
using RibbonStyle;

namespace torlaRia.Main.Instrument
{
    public partial class dpgInstrumentConsole : Form
    {
        /// <summary>
        /// Fills cboRefreshRates and also acts as the whitelist when a rate read from the device is
        /// shown. RefreshUI selects a rate only if its "a/b" text is in this list. SaveParameter
        /// sends the "10/1" entry to the device as 100 and 1.
        /// </summary>
        private List<string> refreshRates = new List<string> { "10/1", "3/1", "2/1", "1/1", "1/2", "1/3", "1/4", "1/5", "1/6", "1/7", "1/8", "1/9", "1/10" };
        /// <summary>
        /// Name shown in the title bar. The constructor reads it from the profile by serial number
        /// and falls back to the serial number when there is no entry. rbtnCustomName_Click
        /// rewrites it.
        /// </summary>
        private string gaugeName;

        /// <summary>
        /// Backlight state this form last set. It starts false to match the SetBackLight(false)
        /// call in the constructor and the LampOFF image from the designer. It is flipped only when
        /// the device accepts a change.
        /// </summary>
        bool backLightON = false;

        /// <summary>
        /// Set from the constructor argument by an "as" cast, so it is null when that argument is
        /// not an iDPG.
        /// </summary>
        private iDPG instrument = null;
        /// <summary>
        /// Serializes device access: the getters below, the command handlers and SaveParameter all
        /// take it before calling the instrument. Monitor locks are re-entrant, so code already
        /// holding it can still call a getter on the same thread.
        /// </summary>
        private object lockobj = new object();
        /// <summary>
        /// Holds whichever worker thread was started last, by refresh or by save. FormClosing
        /// refuses to close while it is alive. Starting a new thread overwrites the reference
        /// without waiting for the old one.
        /// </summary>
        private Thread thrRefresh = null;

        /// <summary>
        /// Starts at construction time, so the timer's first battery update comes only after 60
        /// seconds. RefreshUI also reads the battery but does not reset this value.
        /// </summary>
        private DateTime dtLastRefresh = DateTime.Now;  // 上次刷新电池电量时间

        /// <summary>
        /// timer1_Tick re-arms itself only while this is true. Activated only sets the flag and
        /// does not restart the timer, so once polling stops it resumes only when a handler or
        /// RefreshUI enables the timer again.
        /// </summary>
        private bool bActivated = false;    // 表单当前状态 - 激活状态

        /// <summary>
        /// The profile lookup and the title use inst directly, while everything from the unit list
        /// on goes through the cast result.
        /// </summary>
        public dpgInstrumentConsole(iInstrument inst)
        {
            InitializeComponent();
            // "Azure" matches no case in SetStyle, so the default palette is applied.
            SetStyle("Azure");

            inst.DiscardString = null;
            instrument = inst as iDPG;

            string name = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            // Example: with no profile entry for serial S, the title becomes "Model (S)".
            gaugeName = string.IsNullOrEmpty(name) ? inst.SerialNumber : name;
            this.Text = string.Format("{0} ({1})", inst.Model, gaugeName);

            // One list of supported units feeds both the display unit combo and the alarm unit
            // combo.
            string[] units = instrument.GetSupportUnitsWithCustome().ToArray();
            List<string> unitslist = new List<string>(units);
            this.cboUnits.Items.AddRange(unitslist.ToArray());
            this.cboAlarmUnit.Items.AddRange(units);

            // Cleared so the labels stay blank until RefreshUI or the timer fills them.
            this.lblModel.Text = this.lblSN.Text = this.lblMfrDate.Text
                = this.lblDataLogging.Text = this.lblRange.Text = this.lblVersion.Text = "";
            this.lblBattery.Text = this.lblPressure.Text
                = this.lblTemperature.Text = this.lblLowerPeak.Text
                = this.lblUpperPeak.Text = "";
            this.cboRefreshRates.Items.AddRange(this.refreshRates.ToArray());
            // SaveParameter sends the selected index as the mode, so reordering these items
            // changes which mode is sent.
            this.cboMimicPanelMode.Items.AddRange(new string[] { "%", "Swing", "Alarm" });

            // Turns the backlight off so the device agrees with backLightON and the LampOFF image.
            instrument.SetBackLight(false);

            // Example: version 2.9 or 2.12 disables these four groups, while 3.3 leaves them
            // enabled.
            if (instrument.Version.Major == 2 && instrument.Version.Minor >= 9)
            {
                this.gbDateTime.Enabled = false;
                this.gbCustomUnit.Enabled = false;
                this.gbTare.Enabled = false;
                this.gbUserSpan.Enabled = false;
            }
        }

        private void tab1_Click(object sender, EventArgs e)
        {
            if (this.tabInstrument.SelectedTab.Equals(this.tab1))
            {
            }
        }

        private void btnRefreshAll_Click(object sender, EventArgs e)
        {
            // The thread mostly waits, because RefreshUI runs its body back on the UI thread
            // through Invoke. Keeping the reference makes FormClosing refuse to close until the
            // thread ends.
            thrRefresh = new Thread(RefreshUI);
            thrRefresh.IsBackground = true;
            thrRefresh.Start();
        }

        private void btnDataLogging_Click(object sender, EventArgs e)
        {
            // Stops polling while the modal dpgInstrument dialog is open. A modal dialog still
            // pumps messages, so the timer would otherwise keep ticking and reading the device
            // behind it.
            this.timer1.Enabled = false;
            dpgInstrument dpgInst = new dpgInstrument(this.instrument);
            dpgInst.ShowDialog();
            this.timer1.Enabled = true;
        }

        private void rbtCalibration_Click(object sender, EventArgs e)
        {
            // CalibrationSettings opens only after the Password dialog returns OK. The timer is
            // re-enabled either way.
            this.timer1.Enabled = false;
            Password pwd = new Password(false);
            if (pwd.ShowDialog() == DialogResult.OK)
            {
                CalibrationSettings cs = new CalibrationSettings(instrument);
                cs.ShowDialog();
            }
            this.timer1.Enabled = true;
        }

        private void dpgConsole_Load(object sender, EventArgs e)
        {
            // For major 2 below minor 9 and major 3 below minor 3 there is no initial read, and
            // Shown then closes the form. Example: 3.2 returns here, while 3.3, 2.9 and any major
            // other than 2 or 3 start RefreshUI.
            if ((instrument.Version.Major == 2 && instrument.Version.Minor < 9)
                    ||
                    (instrument.Version.Major == 3 && instrument.Version.Minor < 3)
                    )
            {
                return;
            }
            else
            {
                thrRefresh = new Thread(RefreshUI);
                thrRefresh.IsBackground = true;
                thrRefresh.Start();
            }
        }

        private void btnClearPeak_Click(object sender, EventArgs e)
        {
            // Each device command handler follows the same order: stop the timer, run the command
            // under lockobj, report success or failure from the returned bool, then restart the
            // timer. This also restarts polling even if the form had been deactivated.
            this.timer1.Enabled = false;
            lock (lockobj)
            {
                if (instrument.ResetPeakData())
                {
                    MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            this.timer1.Enabled = true;
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            // Save shares thrRefresh with refresh, so FormClosing also waits for it. SaveParameter
            // reloads all values through RefreshUI when it finishes.
            thrRefresh = new Thread(SaveParameter);
            thrRefresh.IsBackground = true;
            thrRefresh.Start();
        }

        private void btnCancelZero_Click(object sender, EventArgs e)
        {
            this.timer1.Enabled = false;
            lock (lockobj)
            {
                if (instrument.ResetZeroFunction())
                {
                    MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            this.timer1.Enabled = true;
        }

        private void btnZero_Click(object sender, EventArgs e)
        {
            this.timer1.Enabled = false;
            lock (lockobj)
            {
                if (instrument.SetZeroFunction())
                    MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            this.timer1.Enabled = true;
        }

        private void btnBackLightON_Click(object sender, EventArgs e)
        {
            this.timer1.Enabled = false;

            bool result = false;
            lock (lockobj)
            {
                // Requests the opposite of the current state. The lock is released before the
                // image and flag are updated, since those touch only the UI.
                result = instrument.SetBackLight(!backLightON);
            }

            // Example: with the lamp off, SetBackLight(true) succeeds, so the image becomes LampON
            // and backLightON becomes true. If the call returns false, neither the flag nor the
            // image changes.
            if (result)
            {
                if (!backLightON)
                {
                    this.btnBackLightON.img = Properties.Resources.LampON;
                }
                else
                {
                    this.btnBackLightON.img = Properties.Resources.LampOFF;
                }
                backLightON = !backLightON;
            }
            this.timer1.Enabled = true;
        }


        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disarms itself first so no new tick is raised while the reads run. The tick already
            // runs on the UI thread, so Invoke here executes the delegate inline.
            this.timer1.Enabled = false;

            try
            {
                this.Invoke(new MethodInvoker(
                    delegate()
                    {
                        // 刷新：压力数据、压力峰值、温度值
                        PressureStruct ps = GetPressure();
                        PressureStruct psPeak = GetPeakData();
                        this.lblPressure.Text = ((decimal)ps.PressureValue).ToString() + ps.PressureUnit;
                        this.lblLowerPeak.Text = ((decimal)psPeak.PressureLower).ToString() + psPeak.PressureUnit;
                        this.lblUpperPeak.Text = ((decimal)psPeak.PressureUpper).ToString() + psPeak.PressureUnit;
                        this.lblTemperature.Text = GetTemperature();

                        // 每60秒刷新一次：电池电量。
                        if ((DateTime.Now - dtLastRefresh).TotalSeconds > 60.0)
                        {
                            this.lblBattery.Text = GetBattery();
                            this.dtLastRefresh = DateTime.Now;
                        }
                    }
                ));

                // Re-armed only while the form is alive and active. An exception from the reads
                // skips this line and leaves the timer off.
                if (!this.IsDisposed && bActivated) this.timer1.Enabled = true;
            }
            catch
            {
                //多么痛的领悟,窗口关闭前，没用关毕timer1
            }
        }

        private void dpgInstrumentConsole_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While a refresh or save thread runs, the close is cancelled and the user must close
            // again after it ends. Otherwise polling stops before the form goes away.
            if (thrRefresh != null && thrRefresh.IsAlive)
            {
                e.Cancel = true;
            }
            else
                this.timer1.Enabled = false;
        }

        private void dpgInstrumentConsole_Activated(object sender, EventArgs e)
        {
            bActivated = true;
        }

        private void dpgInstrumentConsole_Deactivate(object sender, EventArgs e)
        {
            bActivated = false;
        }

        private void dpgInstrumentConsole_Shown(object sender, EventArgs e)
        {
            // Same version test as dpgConsole_Load. Shown runs after Load has skipped the read, so
            // the form is closed here after the message.
            if ((instrument.Version.Major == 2 && instrument.Version.Minor < 9)
                    ||
                    (instrument.Version.Major == 3 && instrument.Version.Minor < 3))
            {
                MessageBox.Show(iResource.GetString("Message_Version_Need_Upgrade"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
        }

        private void rbtnCustomName_Click(object sender, EventArgs e)
        {
            // The new name is saved only on OK, under the GaugeName entry for the serial number,
            // which is where the constructor reads it back.
            Rename rv = new Rename(this.gaugeName);
            if (rv.ShowDialog() == DialogResult.OK)
            {
                this.gaugeName = rv.name;
                this.Text = string.Format("{0} ({1})", instrument.Model, this.gaugeName);

                iProfile.SetValue("GaugeName", instrument.SerialNumber, this.gaugeName, GlobalParameters.ProfileFilePath);
            }
        }

        private void btnUserSpanReset_Click(object sender, EventArgs e)
        {
            this.timer1.Enabled = false;

            lock (lockobj)
            {
                // Read before CalibrationReset so the earlier calibration state can be restored by
                // the start and end calls below. The lock is held for the whole sequence, so no
                // getter reads the device between the reset and the restart.
                bool calStatus = instrument.GetCalDataState();

                instrument.CalibrationReset();
                PressureStruct ps = instrument.GetSingleCalData();
                // Shows the factor and offset that the device reports after the reset.
                this.nudUserspanFactor.Value = (decimal)ps.Factor;
                this.lblUserspanOffset.Text = ps.PressureValue.ToString();

                if (calStatus)
                {
                    instrument.CalibratioinStart();

                    instrument.CalibrationEnd(true);
                }
            }

            this.timer1.Enabled = true;
        }
        /// <summary>
        /// Always applies the default palette, whatever item was chosen, because "Azure" has no
        /// case in SetStyle.
        /// </summary>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetStyle("Azure");
        }

        /// <summary>
        /// Each named palette sets the form's back color and passes a base RGB and a tab halo color
        /// to SetBase. Names are matched exactly and case-sensitively, and any other name falls to
        /// the default case.
        /// </summary>
        public void SetStyle(string Name)
        {
            Color color_now = Color.White;
            switch (Name)
            {
                case "Dark":
                    this.BackColor = Color.FromArgb(88, 77, 69);
                    color_now = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, color_now);
                    break;
                case "Nature":
                    this.BackColor = Color.FromArgb(78, 127, 52);
                    color_now = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, color_now);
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
        /// 改变界面颜色【会影响选项卡和面板的颜色】
        /// </summary>
        /// <param name="R">红色</param>
        /// <param name="G">绿色</param>
        /// <param name="B">蓝色</param>
        /// <param name="HaloColor">选项卡的颜色</param>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            // Only panel1's direct children are examined, and the type tests use exact GetType
            // equality. A subclass of TabStrip or TabPageSwitcher, or a control nested elsewhere
            // such as pnlInfo, is left uncolored.
            this.SuspendLayout();
            foreach (Control UI in panel1.Controls)
            {
                // The strip must use a TabStripProfessionalRenderer and hold only Tab items;
                // otherwise the casts throw InvalidCastException and recoloring stops.
                if (typeof(TabStrip) == UI.GetType())
                {
                    ((TabStripProfessionalRenderer)((TabStrip)UI).Renderer).HaloColor = HaloColor;
                    ((TabStripProfessionalRenderer)((TabStrip)UI).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    for (int i = 0; i < ((TabStrip)UI).Items.Count; i++)
                    {
                        Tab tb = (Tab)((TabStrip)UI).Items[i];
                        // Dark bases get lighter text and light bases get darker text.
                        // Color.FromArgb throws ArgumentException when a channel leaves 0 to 255,
                        // and the catch then uses near-white or near-black. Example: the default
                        // base 215,227,242 has brightness (242+215)/510 ≈ 0.90, so tab text
                        // becomes 119,136,156. "Dark" 87,61,53 gives ≈ 0.27 and text 163,132,119.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try
                            {
                                tb.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch
                            {
                                tb.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            try
                            {
                                tb.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                tb.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    // For the default base the strip background becomes 191,219,254. These shifts
                    // and the BaseColor shift have no try around them, so callers must keep R
                    // between 24 and 251, G at least 8 and B at most 243.
                    UI.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                if (typeof(TabPageSwitcher) == UI.GetType())
                {
                    UI.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control card in UI.Controls)
                    {
                        if (typeof(TabStripPage) == card.GetType())
                        {
                            ((TabStripPage)card).BaseColor = Color.FromArgb(R, G, B);
                            ((TabStripPage)card).BaseColorOn = Color.FromArgb(R, G, B);
                            // Each TabPanel on each page gets the same text rule as the tabs, with
                            // base color R,G,B. Its hover base is brightened by 16, 11 and 6, also
                            // unguarded, so R must stay at most 239.
                            foreach (Control item in card.Controls)
                            {
                                if (typeof(TabPanel) == item.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            item.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            item.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            item.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            item.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    // BaseColor
                                    ((TabPanel)item).BaseColor = Color.FromArgb(R, G, B);
                                    ((TabPanel)item).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);

                                    // Only RibbonButtons directly inside a TabPanel are recolored,
                                    // and their info color follows the base.
                                    foreach (Control left in item.Controls)
                                    {
                                        if (typeof(RibbonButton) == left.GetType())
                                        {
                                            ((RibbonButton)left).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonButton btn_items = (RibbonButton)left;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    btn_items.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    btn_items.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    btn_items.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    btn_items.ForeColor = Color.FromArgb(10, 10, 10);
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
        /// 刷新界面
        /// </summary>
        /// <param name="param"></param>
        private void RefreshUI(object param)
        {
            // The worker thread only enters here, and the whole body runs on the UI thread through
            // Invoke. When SaveParameter calls this from its own Invoke, it is already on the UI
            // thread, so Invoke runs inline. An exception in the delegate is re-raised by Invoke,
            // logged below, and leaves the later fields unread.
            try
            {
                this.Invoke(new MethodInvoker(
                    delegate()
                    {
                        // Disables input and polling so nothing can be edited or saved while
                        // fields are being overwritten.
                        this.pnlInfo.Enabled = false;
                        this.tabLogging.Enabled = false;
                        this.timer1.Enabled = false;
                        this.Cursor = Cursors.WaitCursor;
                        this.tsslPrompt.Text = iResource.GetString("Message_ReadingSettings");

                        // 1.读取系统设置:仪表型号、序列号、固件版本号、量程使用单位
                        this.lblModel.Text = instrument.Model;
                        this.lblSN.Text = instrument.SerialNumber;
                        this.lblVersion.Text = instrument.Version.Text;
                        // Example: LRV 0, URV 100 and a unit entry named kPa give "(0 to 100)kPa".
                        // UnitCollectionIndex must be a valid index into UnitCollection.Items.
                        this.lblRange.Text = string.Format("({0} to {1}){2}", instrument.LRV, instrument.URV, UnitCollection.Items[instrument.UnitCollectionIndex].Name);
                        // The manufacture date is shown and also stored on the instrument object.
                        this.lblMfrDate.Text = instrument.Birthday = GetDateOfManufacture();
                        
                        DataLogHardware dlh = GetDataLogHardware();
                        if (dlh == DataLogHardware.HardwareOpen)
                        {
                            lblDataLogging.Text = iResource.GetString("DataLogFunction_Available");
                            btnDataLogging.Enabled = true;
                        }
                        else
                        {
                            lblDataLogging.Text = iResource.GetString("DataLogFunction_Unvailable");
                            btnDataLogging.Enabled = false;
                        }
                        // The availability text is copied onto the instrument object as FunOfSave.
                        instrument.FunOfSave = this.lblDataLogging.Text;
                        
                        // 2.读取状态数据：压力值、压力峰值、温度值、电池电量 - 统计面板
                        PressureStruct ps = GetPressure();
                        // Values are cast to decimal before formatting, which throws
                        // OverflowException for NaN or infinity. The unit is appended with no
                        // space, so 12.5 and "kPa" give "12.5kPa".
                        this.lblPressure.Text = ((decimal)ps.PressureValue).ToString()+ps.PressureUnit;
                        PressureStruct psPeak = GetPeakData();
                        this.lblLowerPeak.Text = ((decimal)psPeak.PressureLower).ToString()+psPeak.PressureUnit;
                        this.lblUpperPeak.Text = ((decimal)psPeak.PressureUpper).ToString()+psPeak.PressureUnit;
                        this.lblTemperature.Text = GetTemperature();
                        this.lblBattery.Text = GetBattery();
                        string curUnit = ps.PressureUnit;

                        // 3.读取参数
                        this.cboUnits.Text = curUnit;

                        // Reset to 0 first. NumericUpDown.Value throws ArgumentOutOfRangeException
                        // outside ±100000, so a factor beyond that stops the load here with the
                        // control left at 0.
                        this.nudCustomUnit.Value = 0;
                        this.nudCustomUnit.Value = GetCustomUnitFactor();

                        int[] iRates = GetRefreshRate();
                        if (iRates != null)
                        {
                            // A non-null result must have at least two entries. Example: {3,1}
                            // selects "3/1". {100,1} gives "100/1", which is not in the list, so
                            // the combo keeps its previous selection.
                            string rate = string.Format("{0}/{1}", iRates[0], iRates[1]);
                            if (this.refreshRates.Contains(rate))
                            {
                                this.cboRefreshRates.Text = rate;
                            }
                        }
                        DateTime dt = GetRTCTime();
                        // DateTime.MinValue from the clock read shows the PC clock in the picker
                        // instead.
                        if (dt == DateTime.MinValue)
                        {
                            this.dtDateTime.Value = DateTime.Now;
                        }
                        else
                        {
                            this.dtDateTime.Value = dt;
                        }

                        PressureStruct psTARE = GetTAREData();
                        // nudTARE has six decimals and a minimum of -100. A tare outside the
                        // control's range throws here and stops the load.
                        this.nudTARE.Value = (decimal)psTARE.PressureValue;

                        PressureStruct psAlarm = GetAlarmData();
                        // Both alarm limits must fall within ±9999999, and they are shown with
                        // four decimals.
                        this.nudAlarmLower.Value = (decimal)psAlarm.PressureLower;
                        this.nudAlarmUpper.Value = (decimal)psAlarm.PressureUpper;
                        this.cboAlarmUnit.Text = psAlarm.PressureUnit;

                        PressureStruct psUserspan = GetUserspanData();
                        // Only the factor is editable; the offset is shown in a label.
                        this.nudUserspanFactor.Value = (decimal)psUserspan.Factor;
                        this.lblUserspanOffset.Text = psUserspan.PressureValue.ToString();
                    }
                ));

            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // Runs even after an exception, so input, polling, the cursor and the prompt are
                // always restored. This is where polling starts after the initial read.
                this.Invoke(
                             new MethodInvoker(
                             delegate()
                             {
                                 this.timer1.Enabled = true;
                                 this.pnlInfo.Enabled = true;
                                 this.tabLogging.Enabled = true;
                                 this.Cursor = Cursors.Arrow;
                                 this.tsslPrompt.Text = iResource.GetString("Ready");
                             }
                         ));

            }
        }

        /// <summary>
        /// 保存参数
        /// </summary>
        /// <param name="param"></param>
        private void SaveParameter(object param)
        {
            // All settings are sent in one pass under a single lockobj hold, in the order below.
            // An exception ends the pass at that setting, the remaining settings are not sent, and
            // the exception is logged.
            try
            {
                this.Invoke(
                            new MethodInvoker(
                            delegate()
                            {
                                this.Cursor = Cursors.WaitCursor;
                                this.pnlInfo.Enabled = false;
                                this.tabLogging.Enabled = false;
                                this.timer1.Enabled = false;
                                this.tsslPrompt.Text = iResource.GetString("Message_SavingSettings");
                                lock (lockobj)
                                {
                                    instrument.SetCurrentUnit(this.cboUnits.Text);
                                    instrument.SetCustomUnitFactor((double)this.nudCustomUnit.Value);
									
									// No selection leaves the device rate unchanged. Example:
									// "3/1" sends (3,1), "1/10" sends (1,10), and "10/1" is sent
									// as (100,1).
									if (this.cboRefreshRates.SelectedIndex >= 0)
                                    {
                                        string[] rate = this.cboRefreshRates.Text.Split('/');
                                        if (rate.Length > 1)
                                        {
                                            if (rate[0].Equals("10"))
                                            {
                                                rate[0] = "100";
                                            }
                                            instrument.SetRefreshRate(int.Parse(rate[0]), int.Parse(rate[1]));
                                        }
                                    }

                                    // "On" or empty text sends 0. Any other item text must parse
                                    // as an integer, or int.Parse throws FormatException and the
                                    // later settings are skipped.
                                    if (this.cboBackLightDuration.Text.Equals("On") || this.cboBackLightDuration.Text.Equals(""))
                                        instrument.SetBackLightTimeSpan(0);
                                    else
                                        instrument.SetBackLightTimeSpan(int.Parse(this.cboBackLightDuration.Text));

                                    // Sends 4 when rbtnDigit4 is checked and 5 otherwise,
                                    // including when neither radio button is checked.
                                    instrument.SetDataBits(rbtnDigit4.Checked ? 4 : 5);
                                    instrument.SetKeypadLock(this.rbtnKeyboardLock.Checked);
                                    // The clock is written as twelve digits, two each for year,
                                    // month, day, hour, minute and second. They come from either
                                    // the PC clock at this moment or the picker.
                                    if (this.chkSyncSystemTime.Checked)
                                    {
                                        instrument.SetRTCTime(DateTime.Now.ToString("yyMMddHHmmss"));
                                    }
                                    else
                                    {
                                        instrument.SetRTCTime(this.dtDateTime.Value.ToString("yyMMddHHmmss"));
                                    }

                                    // Tare is always sent with the unit "kPa", whatever unit the
                                    // combos show. The decimal-to-float cast may round the
                                    // six-decimal value.
                                    instrument.SetTareData(
                                                             new PressureStruct()
                                                             {
                                                                 PressureValue = (float)this.nudTARE.Value,
                                                                 PressureUnit = "kPa"
                                                             }
                                                          );
                                    // Alarm limits are sent with the unit selected in
                                    // cboAlarmUnit.
                                    instrument.SetAlarmData(
                                                            new PressureStruct()
                                                            {
                                                                PressureLower = (float)this.nudAlarmLower.Value,
                                                                PressureUpper = (float)this.nudAlarmUpper.Value,
                                                                PressureUnit = this.cboAlarmUnit.Text
                                                            }
                                                           );

                                    // The index is cast straight to MimicPanelMode, so the item
                                    // order "%", "Swing", "Alarm" must follow the enum. With no
                                    // selection the mode is not sent.
                                    if (this.cboMimicPanelMode.SelectedIndex >= 0)
                                        instrument.SetMimicPanel((MimicPanelMode)this.cboMimicPanelMode.SelectedIndex);

                                    // Only the user span factor is sent; the offset label is
                                    // display-only.
                                    instrument.SetSingleCalData((float)this.nudUserspanFactor.Value);
                                }
                            }
                         ));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // The reload runs even when saving failed, so the controls show what the device
                // holds afterwards. RefreshUI's finally re-enables the input, polling and cursor
                // that were turned off at the start of the save.
                this.Invoke(
                             new MethodInvoker(
                            delegate()
                            {
                                RefreshUI(null);
                            }
                         ));

            }
        }

        /// <summary>
        /// Each getter wraps one device read in lockobj. RefreshUI and timer1_Tick call them on the
        /// UI thread, and the lock keeps them from running while a handler or a save holds it.
        /// </summary>
        private PressureStruct GetPressure()
        {
            lock (lockobj)
            {
                return instrument.GetPressureData();
            }
        }

        private PressureStruct GetPeakData()
        {
            lock (lockobj)
            {
                return instrument.GetPeakData();
            }
        }

        private string GetTemperature()
        {
            lock (lockobj)
            {
                return instrument.GetTemperature();
            }
        }

        private PressureStruct GetAlarmData()
        {
            lock (lockobj)
            {
                return instrument.GetAlarmData();
            }
        }

        private PressureStruct GetTAREData()
        {
            lock (lockobj)
            {
                return instrument.GetTareData();
            }
        }

        private PressureStruct GetUserspanData()
        {
            lock (lockobj)
            {
                return instrument.GetSingleCalData();
            }
        }

        private decimal GetCustomUnitFactor()
        {
            lock (lockobj)
            {
                // The double factor is cast to decimal, which throws OverflowException for NaN,
                // infinity or values beyond decimal's range.
                return (decimal)instrument.GetCustomUnitFactor();
            }
        }

        private string GetBattery()
        {
            lock (lockobj)
            {
                return instrument.GetBattery();
            }
        }

        private DataLogHardware GetDataLogHardware()
        {
            lock (lockobj)
            {
                return instrument.GetDataLogHardware();
            }
        }

        private DateTime GetRTCTime()
        {
            lock (lockobj)
            {
                return instrument.GetRTCDateTime();
            }
        }

        private int[] GetRefreshRate()
        {
            lock (lockobj)
            {
                // RefreshUI treats null as no answer and reads the first two entries of a non-null
                // result.
                return instrument.GetRefreshRate();
            }
        }

        private string GetDateOfManufacture()
        {
            lock (lockobj)
            {
                return instrument.GetDateOfManufacture();
            }
        }
    }
}
