/*
 * Runs a Windows Forms console for one DPG3 or DPG4 gauge: it shows live pressure, peak,
 * temperature, range and battery readings, and it lets the user edit and save the gauge's
 * settings. The constructor sets the IsDPG4 and IsConST210 flags and adjusts the layout to match
 * them. InitializeUI attaches the polling timer without starting it, and the Load handler runs
 * RefreshUI on a background thread, which reads the settings, fills the controls and then starts
 * the timer. Timer1_Elapsed polls the live values every 2 s and marshals its label writes to the
 * UI thread. SaveConfigs writes the controls back to the device under lockobj and always ends by
 * calling RefreshUI, while SetStyle and SetBase recolour the ribbon controls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Selbera.Common;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPG2;
using Selbera.Comm.Devices.DPG2.DPG4;
using Selbera.Comm.Devices.PCB;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Features.BaseInfo;
using Selbera.Domain.Mechanics;
using torlaRia.Main.Localize;
using torlaRia.Main.Resource;
using Selbera.Comm.Devices.DPG2.Data.Enums;
using Selbera.Comm.Devices.DPG2.Data.Structs;

namespace torlaRia.Main.Instrument
{
    public partial class DPG3InstrumentConsole : Form
    {
        /// <summary>
        /// Name shown in the title bar as "Model (name)". InitializeUI loads it from the profile
        /// and falls back to the serial number when no name is stored, and rbtnCustomName_Click
        /// replaces it and writes it back.
        /// </summary>
        private string gaugeName;

        /// <summary>
        /// Display digit count (4, 5 or 6) passed to DataLengthRound.GetDigits when pressures are
        /// rounded. Both the polling tick and RefreshUI set it from the device, and its backing
        /// field _Resolution starts at 5.
        /// </summary>
        public int Resolution
        {
            get { return _Resolution; }
            set
            {
                _Resolution = value;
            }
        }

        private int _DecimalDigits;

        public int DecimalDigits
        {
            get { return _DecimalDigits; }
            set { _DecimalDigits = value; }
        }

        /// <summary>
        /// Set once in the constructor, and every device call on the form goes through it. A DPG4
        /// is stored here as well, and code that needs DPG4-only calls casts it back to iDPG4.
        /// </summary>
        private iDPG3 instrument = null;
        /// <summary>
        /// Serialises the single-command button handlers and the whole write block in SaveConfigs,
        /// so that a command and a save do not send requests to the gauge at the same time.
        /// </summary>
        private object lockobj = new object();
        /// <summary>
        /// Holds whichever background thread was started last, a RefreshUI or a SaveConfigs thread.
        /// FormClosing checks only this reference.
        /// </summary>
        private Thread thrRefresh = null;
        /// <summary>
        /// Time of the last battery label update made by the polling tick. It starts at
        /// construction time, so the tick first rewrites the battery label about 60 s after the
        /// form is created. RefreshUI writes that label directly and does not update this field.
        /// </summary>
        DateTime dtLastRefresh = DateTime.Now;
        int _Resolution = 5;
        /// <summary>
        /// Polling timer with a 2000 ms interval. It does not run until Start is called, which
        /// happens at the end of RefreshUI, so no poll happens before the first full read has
        /// finished.
        /// </summary>
        System.Timers.Timer timer1 = new System.Timers.Timer(2000);
        public bool IsDPG4 = false;
        public bool IsConST210 = false;
        /// <summary>
        /// A DPG4 instance is kept in the iDPG3 field with IsDPG4 set. IsConST210 marks a DPG4
        /// whose device is Telveria601, and later steps use both flags to skip reads and hide
        /// settings that variant lacks.
        /// </summary>
        public DPG3InstrumentConsole(iInstrument inst)
        {
            // The DPG4 test comes first because an iDPG4 can be assigned to the iDPG3 field, which
            // means it is also an iDPG3. If the else branch handled it instead, IsDPG4 would stay
            // false.
            if (inst is iDPG4)
            {
                instrument = inst as iDPG4;
                IsDPG4 = true;
                if (instrument.DeviceInstance is Telveria601) IsConST210 = true;
            }
            else instrument = inst as iDPG3;
            //判断是否版本过旧
            try
            {
                // The device version string is split at the first comma and then at dots, after
                // removing the "DPG V" or "DPGA V" prefix. Any parse failure or missing part is
                // only logged, so an unreadable version never blocks the console from opening.
                Selbera.Comm.Data.Common.iVersion std = new Selbera.Comm.Data.Common.iVersion("DPG V", IsDPG4 ? 4 : 3, 0, 0, 0);
                string strVersion = instrument.DeviceInstance.GetVersion().Result.Split(',')[0];
                var arr = strVersion.Split('.');
                Selbera.Comm.Data.Common.iVersion vs = new Selbera.Comm.Data.Common.iVersion("DPG V", int.Parse(arr[0].Replace("DPG V", "").Replace("DPGA V", "")), int.Parse(arr[1]), int.Parse(arr[2]), int.Parse(arr[3]));
                // The minimum built at the top of this try is major 3 for a DPG3 and major 4 for a
                // DPG4, with zero in the other parts. The warning is only shown; the console still
                // opens.
                if (vs < std)
                {
                    MessageBox.Show(iResource.GetString("Instrumentlow"));
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            // The version check above runs before InitializeComponent, so its message box can
            // appear before any control exists.
            InitializeComponent();
            // This must run after InitializeComponent because it writes to controls. It is given
            // the constructor argument rather than the cast field, and it attaches the timer
            // handler.
            InitializeUI(inst);
            // The alarm group is hidden for every model. The IsConST210 block below hides it a
            // second time.
            gbAlarm.Visible = false;
            // A DPG4 has no groupBox2, so the auto power-off group is widened by 190 px and its
            // controls are moved right. Brightness and pressure type remain visible but are
            // disabled. SaveConfigs still sends their values, which RefreshUI has loaded from the
            // device.
            if (IsDPG4)
            {
                groupBox2.Visible = false;
                gbAutoPowerOff.Width += 190;
                cbxAutoPowerOffTime.Left += 64;
                label16.Left += 64;
                rdbAutoPowerOffOff.Left += 32;
                nudBackPercent.Enabled = false;
                cbxPressureType.Enabled = false;
                rbtnDigit6.Visible = false;
            }
            // IsConST210 can be set only when IsDPG4 is set, so this block adds to the DPG4 layout
            // changes above. It does not replace them.
            if (IsConST210)
            {
                groupBox1.Width += 226;
                gbDateTime.Width += 209;
                // If the logging-state query fails or throws on this model, the logging button is
                // hidden. It stays visible only when the state reads On.
                try
                {
                    var r = instrument.DeviceInstance.GetDataLoggingEnableState();
                    // When the result is not IsCorrect, the button keeps the visibility it was
                    // given by InitializeComponent. Only a thrown exception hides it.
                    if (r.IsCorrect) btnDataLogging.Visible = (r.Result == OpenCloseState.On);
                }
                catch
                {
                    btnDataLogging.Visible = false;
                }
                // These are the groups whose reads RefreshUI skips for this model, so their
                // controls never get device values.
                gbCustomUnit.Visible = false;
                gbDataBits.Visible = false;
                gbTare.Visible = false;
                gbFilter.Visible = false;
                gbAlarm.Visible = false;
            }
        }
        private void tab1_Click(object sender, EventArgs e)
        {
            if (tabInstrument.SelectedTab.Equals(tabSetting))
            {
            }
        }
        /// <summary>
        /// Maps sub-view ids 0 to 8 to localized texts, which are resolved once when the form is
        /// constructed. RefreshUI looks up the device's id here, and an id outside 0 to 8 throws
        /// and stops the rest of the UI fill. SaveConfigs maps the selected text back to its key.
        /// </summary>
        private Dictionary<int, string> dic = new Dictionary<int, string>()
        {
            {0,iResource.GetString("None")},
            {1,iResource.GetString("Atmosphere")},
            {2,iResource.GetString("Tare")},
            {3,iResource.GetString("LeakTest")},
            {4,iResource.GetString("MaxValue")},
            {5,iResource.GetString("MinValue")},
            {6,iResource.GetString("Time")},
            {7,iResource.GetString("Temperature")},
            {8,iResource.GetString("Percentage")}
        };
        void Timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            timer1.Stop();
            try
            {          
                // The timer is stopped on entry and restarted only in the finally block, so a slow
                // device read can never overlap the next tick. While the gauge is absent the poll
                // backs off to 10 s, and it returns to 2 s once the gauge answers again.
                if (IsDisposed || !instrument.IsExist())
                {
                    // The return still passes through the finally block, which restarts the timer,
                    // so the new 10 s interval applies to the next tick.
                    timer1.Interval = 10000;
                    return;
                }
                timer1.Interval = 2000;

                // Unlike RefreshUI, the tick asks every model for its display digit, Telveria601
                // included. A value other than 4, 5 or 6 leaves Resolution unchanged.
                switch (instrument.GetDisplayDigit())
                {
                    case DisplayDigit.Digit4:
                        Resolution = 4;
                        break;
                    case DisplayDigit.Digit5:
                        Resolution = 5;
                        break;
                    case DisplayDigit.Digit6:
                        Resolution = 6;
                        break;
                }

                // The range is read again on every tick, so the digit count below follows any
                // range change made on the device.
                var pRange = instrument.GetPressureRange();
                Selbera.Comm.Devices.DPG2.PressureStruct pressure;
                // A DPG4 uses its own structure-type enum, so the field is cast to iDPG4 for this
                // one read.
                if (IsDPG4) pressure = (instrument as iDPG4).GetPressureStruct(Selbera.Comm.Devices.DPG2.Data.Enums.DPG4PressureStructType.PressureTemperature);
                else pressure = instrument.GetPressureStruct(PressureStructType.PressureTemperature);
                // The pressure digits depend on the range, the current unit and the display
                // resolution read just above. The same digit count rounds the live value and both
                // peaks, so they always show the same precision.
                int pDigits = DataLengthRound.GetDigits(pRange, pressure.Pressure.Unit.Value, Resolution);
                // This unit string is appended to all three pressure labels and to the range
                // label. RefreshUI instead uses the unit symbols carried in each structure. The
                // tick also rewrites the range as "(lo ~ hi) unit", which replaces RefreshUI's
                // "(lo to hi)unit" form.
                string presssureUnit = instrument.GetPressureUnit();
                var peak = instrument.GetPeakData();
                var battery = instrument.GetBattery();
                // Device reads run on the timer thread, and only the label writes are marshalled
                // to the UI thread. Exceptions thrown inside the delegate are logged there and do
                // not reach the outer catch.
                this.Invoke(new MethodInvoker(() =>
                {
                    try
                    {
                        lblPressure.Text = DataConverter.Round(pressure.Pressure.Value, pDigits).ToString() + presssureUnit;
                        lblLowerPeak.Text = DataConverter.Round(peak.LowerValue, pDigits).ToString() + presssureUnit;
                        lblUpperPeak.Text = DataConverter.Round(peak.UpperValue, pDigits).ToString() + presssureUnit;
                        // The temperature is shown unrounded, as the device reports it.
                        lblTemperature.Text = pressure.Temperature.Value.ToString() + pressure.Temperature.Unit.Symbol;
                        lblRange.Text = string.Format("({0} ~ {1}) {2}", pRange.LowerValue, pRange.UpperValue, presssureUnit);
                        // The battery label is refreshed at most once every 60 s, even though the
                        // battery is read on every tick.
                        if ((DateTime.Now - dtLastRefresh).TotalSeconds > 60)
                        {
                            lblBattery.Text = battery;
                            dtLastRefresh = DateTime.Now;
                        }
                    }
                    catch(Exception ex)
                    { LogWrapper.Exception(ex);}
                }));
            }
            catch (Exception ex)
            { LogWrapper.Exception(ex); }
            finally
            {
                // After the form is disposed, the timer is not restarted and the device connection
                // is closed here instead, because the form no longer polls.
                if (!this.IsDisposed)
                {
                    timer1.Start();
                }
                else if (instrument.DeviceInstance.Connected)
                {
                    instrument.DeviceInstance.Close();
                }
            }
        }

        /// <summary>
        /// The first full read runs off the UI thread, and it is stored in thrRefresh so that
        /// closing is refused until it ends. Polling starts only when RefreshUI finishes.
        /// </summary>
        private void dpgConsole_Load(object sender, EventArgs e)
        {
            thrRefresh = new Thread(RefreshUI);
            thrRefresh.IsBackground = true;
            thrRefresh.Start();
        }

        private void dpgInstrumentConsole_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while a refresh or save thread is still running, so that thread
            // never Invokes into a disposed form. The user has to close again once it finishes.
            if (thrRefresh != null && thrRefresh.IsAlive)
            {
                e.Cancel = true;
                return;
            }
            // The handler is detached before the device is closed, so a late tick does not poll a
            // closed connection.
            timer1.Elapsed -= new System.Timers.ElapsedEventHandler(Timer1_Elapsed);
            instrument.DeviceInstance.Close();
            // After Dispose, IsDisposed is true, so a tick that is already running will skip its
            // timer restart and try to close the connection itself.
            Dispose();
            timer1.Dispose();
        }

        private void cbxPressureUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler makes its device reads on the UI thread, so a slow gauge freezes the
            // window until GetPressureRange and GetTareData return.
            if (cbxPressureUnit.SelectedItem != null && !string.IsNullOrEmpty(cbxPressureUnit.Text))
            {
                var pRange = instrument.GetPressureRange();
                // The digits are computed at a fixed resolution of 5, not the current Resolution.
                // A custom unit returns before the tare and unit labels change.
                var digits = DataLengthRound.GetDigits(pRange, Unit.Parse(cbxPressureUnit.Text).Value, 5);
                if (cbxPressureUnit.Text.ToUpper().Contains("CUSTOM"))
                {
                    return;
                };
                // On a DPG4 the tare box keeps the decimal places set by InitializeComponent.
                if (!IsDPG4) nudTARE.DecimalPlaces = digits;

                PressureTare tareData;
                double pressure;
                if (!IsConST210)
                {
                    tareData = instrument.GetTareData();
                    pressure = PressureConversion.TransferUnit(tareData.TarePressure.Value, tareData.TarePressure.Unit.Symbol, cbxPressureUnit.Text);
                    // The converted tare is rounded by going through a string with the computed
                    // digit count. For example, 1.234567 with 3 digits becomes "1.235" and then
                    // the decimal 1.235.
                    decimal tare = DataConverter.ICStringToDecimal(DataConverter.DoubleToICString(pressure, digits));
                    // A negative converted tare is shown as 0. The stored tare unit is converted
                    // to the newly chosen unit before display.
                    nudTARE.Value = tare > 0 ? tare : 0;
                }

                // The unit labels are updated even on Telveria601. SaveConfigs parses
                // labTareUnit.Text as the tare unit, so the tare is sent in whatever unit is
                // chosen here.
                labAlarmLowerUnit.Text = labAlarmUpperUnit.Text = labTareUnit.Text = cbxPressureUnit.Text;
            }
        }

        private void cbxPressureType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void rdbTareON_CheckedChanged(object sender, EventArgs e)
        {
            nudTARE.Enabled = rdbTareON.Checked;
        }
        private void rdbAlarmOn_CheckedChanged(object sender, EventArgs e)
        {
            nudAlarmLower.Enabled = nudAlarmUpper.Enabled = rdbAlarmOn.Checked;
        }
        #region ui event
        private void btnRefreshAll_Click(object sender, EventArgs e)
        {
            // Each command handler checks that the gauge is present first, and it shows the same
            // "failed to obtain" message and sends nothing if the gauge is absent.
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Each click starts a new thread and overwrites thrRefresh, even if an earlier refresh
            // is still running. FormClosing sees only the latest one.
            thrRefresh = new Thread(RefreshUI);
            thrRefresh.IsBackground = true;
            thrRefresh.Start();
        }

        private void btnClearPeak_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            lock (lockobj)
            {
                // These commands run on the UI thread under lockobj, so they wait for a save in
                // progress to release the lock. The device's boolean result selects the success or
                // failure message.
                if (instrument.ResetPeakData())
                {
                    MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void btnCancelZero_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            lock (lockobj)
            {
                if (instrument.ResetZeroFunction())
                {
                    MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void btnZero_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            lock (lockobj)
            {
                // After a successful zero, the stored peaks are cleared so that they are measured
                // from the new zero. The result of the peak reset is ignored, and success is
                // reported either way.
                if (instrument.SetZeroFunction())
                {
                    instrument.ResetPeakData();
                    MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void rdbBackLight_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                lock (lockobj)
                {
                    // The result of the backlight and keypad commands is assigned but not checked.
                    // The user sees no message, and only exceptions are logged.
                    var bl = instrument.SetBackLight(true);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void rdbUnBackLight_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                lock (lockobj)
                {
                    var bl = instrument.SetBackLight(false);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void rdbLock_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                lock (lockobj)
                {
                    var bl = instrument.SetKeypadLock(true);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void rdbUnLock_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                lock (lockobj)
                {
                    var bl = instrument.SetKeypadLock(false);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void btnDataLogging_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Polling is stopped and its handler detached while the modal logging window talks to
            // the same instrument, then both are restored afterwards.
            timer1.Stop();
            timer1.Elapsed -= new System.Timers.ElapsedEventHandler(Timer1_Elapsed);
            iDPG3Instrument frm = new iDPG3Instrument(instrument);
            frm.ShowDialog();
            timer1.Elapsed += new System.Timers.ElapsedEventHandler(Timer1_Elapsed);
            timer1.Start();
        }

        private void rbtCalibration_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Polling pauses for the password prompt and the calibration dialog, and it resumes
            // whether or not the password was accepted.
            timer1.Stop();
            Password psw = new Password(false);
            if (psw.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                DPG3CalibrationSettings frm = new DPG3CalibrationSettings(instrument);
                frm.ShowDialog();
            }
            timer1.Start();
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The save runs on thrRefresh, so FormClosing's running check also covers an
            // unfinished save.
            thrRefresh = new Thread(SaveConfigs);
            thrRefresh.IsBackground = true;
            thrRefresh.Start();
        }

        private void rbtnCustomName_Click(object sender, EventArgs e)
        {
            // The dialog starts with the current name. On OK the title is rebuilt with the same
            // format that InitializeUI uses.
            Rename frm = new Rename(gaugeName);
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                gaugeName = frm.name;
                this.Text = string.Format("{0} ({1})", instrument.Model, gaugeName);
                // The name is stored per serial number in the profile, and InitializeUI reads it
                // back with the same key.
                iProfile.SetValue("GaugeName", instrument.SerialNumber, gaugeName, GlobalParameters.ProfileFilePath);
            }
        }

        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected item is ignored, and "Azure" is applied every time. "Azure" matches no
            // case in SetStyle, so the default colours are used.
            SetStyle("Azure");
        }

        private void chkSyncSystemTime_CheckedChanged(object sender, EventArgs e)
        {
            dtDateTime.Enabled = !chkSyncSystemTime.Checked;
        }

        private void rdbAutoPowerOffON_CheckedChanged(object sender, EventArgs e)
        {
            cbxAutoPowerOffTime.Enabled = rdbAutoPowerOffON.Checked;
        }

        private void rdbFilterOff_CheckedChanged(object sender, EventArgs e)
        {
            // Turning the filter off disables every filter input. The On button is kept opposite,
            // because the handler listens only to the Off button.
            cbxFilterType.Enabled = numericUpDown2.Enabled = numericUpDown1.Enabled = numericUpDown3.Enabled 
                = !rdbFilterOff.Checked;
            rdbFilterOn.Checked = !rdbFilterOff.Checked;
        }

        private void cbxFilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The filter type is recognised by its localized text, so the items added in RefreshUI
            // must use the same resource keys.
            if (cbxFilterType.Text.Equals(iResource.GetString("FirstOrder")))
            {
                // First-order filtering uses only the coefficient, numericUpDown3. Any other type
                // shows the sample count and extremum instead, numericUpDown2 and numericUpDown1.
                label26.Visible = numericUpDown3.Visible = true;
                label24.Visible = label25.Visible = numericUpDown2.Visible = numericUpDown1.Visible = false;
            }
            else
            {
                label26.Visible = numericUpDown3.Visible = false;
                label24.Visible = label25.Visible = numericUpDown2.Visible = numericUpDown1.Visible = true;
            }
        }

        private void numericUpDown2_ValueChanged(object sender, EventArgs e)
        {
            // The extremum count may not exceed half of one less than the sample count. For
            // example, 10 samples gives (int)(9.99)/2 = 4, and 1 sample gives 0.
            numericUpDown1.Maximum = (int)(numericUpDown2.Value - 0.01M) / 2;
        }
        #endregion

        #region codes behind
        
        private void InitializeUI(iInstrument inst)
        {
            #region ui init
            SetStyle("Azure");
            // The same tick handler is attached here once. btnDataLogging_Click removes and
            // re-adds it, so it must not be added again anywhere else.
            inst.DiscardString = null;
            tabSetting.Text = iResource.GetString("Form_DevieManage");

            // This local variable hides the field, so the stored profile value and the displayed
            // name are kept apart until the field is assigned on the next line.
            string gaugeName = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            this.gaugeName = string.IsNullOrEmpty(gaugeName) ? inst.SerialNumber : gaugeName;
            this.Text = string.Format("{0} ({1})", inst.Model, this.gaugeName);

            // The labels stay blank until the first RefreshUI fills them.
            lblModel.Text = lblSN.Text = lblDataLogging.Text = lblRange.Text = lblVersion.Text = string.Empty;
            lblBattery.Text = lblPressure.Text = lblTemperature.Text = lblLowerPeak.Text = lblUpperPeak.Text = string.Empty;
            timer1.Elapsed += Timer1_Elapsed;
            timer1.Interval = 2000;
            // Setting Interval does not start a System.Timers.Timer, and Stop makes sure it is
            // disabled. RefreshUI starts polling when it finishes.
            timer1.Stop();
            #endregion
        }

        /// <summary>
        /// This runs on a worker thread. The UI is disabled and the timer stopped first, then all
        /// device reads happen off the UI thread, then one Invoke fills every control and restarts
        /// polling. If any read throws, the exception is logged, and the panel, the cursor and
        /// polling are restored.
        /// </summary>
        private void RefreshUI(object param)
        {
            try
            {
                FilterStruct filterInfo;

                this.Invoke(new MethodInvoker(() =>
                {
                    this.Cursor = Cursors.WaitCursor;
                    timer1.Stop();
                    pnlInfo.Enabled = false;
                    tabLogging.Enabled = false;
                    // Reads use a 500 ms request timeout, raised to 1000 ms over either BLE
                    // transport.
                    instrument.DeviceInstance.Policy.RequestTimeOut = 500;
                    if (((IClient)instrument.DeviceInstance.CommInstance).Settings is BLECommSettings ||
                        ((IClient)instrument.DeviceInstance.CommInstance).Settings is BLEDCommSettings)
                    {
                        instrument.DeviceInstance.Policy.RequestTimeOut = 1000;
                    }
                    tsslPrompt.Text = iResource.GetString("Message_ReadingSettings");
                }));
                // All of these reads run on the background thread in a fixed order. The first one
                // that throws skips the rest and jumps to the outer catch.
                List<Unit> units = instrument.GetPressureSupportUnit();
                DisplayDigit res = DisplayDigit.Digit5;
                // Telveria601 is not asked for its display digit, so it is treated as 5 digits.
                if(!IsConST210) res= instrument.DeviceInstance.GetDisplayDigit().Result;
                var pRange = instrument.GetPressureRange();
                Selbera.Comm.Devices.DPG2.PressureStruct pStruct;
                if (IsDPG4) pStruct = (instrument as iDPG4).GetPressureStruct(Selbera.Comm.Devices.DPG2.Data.Enums.DPG4PressureStructType.PressureTemperature);
                else pStruct = instrument.GetPressureStruct(PressureStructType.PressureTemperature);
                // This rounds with the Resolution already held, not with res from this read,
                // because Resolution is updated only later inside the Invoke. If the device
                // changed from 5 to 4 digits, the values shown here are still rounded for 5.
                int pressureDigits = DataLengthRound.GetDigits(pRange, pStruct.Pressure.Unit.Value, Resolution);
                // The pressure type is cached on the instrument object, and the UI fill reads it
                // from there.
                instrument.PressureType = instrument.GetPressureType();
                var pPeak = instrument.GetPeakData();
                var battery = instrument.GetBattery();
                List<CustomUnitStruct> customUnit = new List<CustomUnitStruct>();
                 // On Telveria601 the list stays empty. The later customUnit[0] access is guarded
                 // by the same flag.
                 if(!IsConST210) customUnit = instrument.GetCustomUnits();
                var pressureRate = instrument.GetPressureRate();
                DateTime dateTime = instrument.GetRTCTime();
                PressureTare tareData = new PressureTare();
                if(!IsConST210)tareData = instrument.GetTareData();
                var backInfo = instrument.GetBackLightingInfo();
                var autoPowerOff = instrument.GetAutoPowerOffTime();
                filterInfo = new FilterStruct();
                if(!IsConST210)filterInfo = instrument.GetFilterInfo();

                this.Invoke(new MethodInvoker(() =>
                {
                    #region unit init
                    if (units.Count > 0)
                    {
                        cbxPressureUnit.Items.Clear();
                        foreach (var unit in units)
                        {
                            cbxPressureUnit.Items.Add(unit.Symbol);
                        }
                        // A unit with Value -1 marks custom-unit support. Without one, the
                        // custom-unit box is hidden and the unit box narrows.
                        if (!units.Any(t => t.Value.Equals(-1)))
                        {
                            // Without custom-unit support, the unit group is set to a fixed 429 px
                            // width instead of the width the layout gave it.
                            groupBox1.Width = 429;
                            gbCustomUnit.Visible = false;
                        }
                    }
                    else
                    {
                        // An empty unit list aborts the UI fill. The outer catch logs it and
                        // re-enables the panel.
                        throw new Exception();
                    }
                    #endregion

                    // SaveConfigs treats any text other than the gauge entry as absolute pressure,
                    // so these two items are the only values it expects.
                    cbxPressureType.Items.Clear();
                    cbxPressureType.Items.Add(iResource.GetString("PressureForm_G"));
                    cbxPressureType.Items.Add(iResource.GetString("PressureForm_A"));

                    if (!IsConST210)
                    {
                        cbxFilterType.Items.Clear();
                        cbxFilterType.Items.Add(iResource.GetString("FirstOrder"));
                        cbxFilterType.Items.Add(iResource.GetString("AveValue"));
                        // FilterType.None ticks Off, and any other type ticks On through the Off
                        // button's handler. The combo then shows "FirstOrder" for None as well, so
                        // a filter that was off is offered as first order when switched on.
                        bool b = !filterInfo.FilterType.Equals(FilterType.None);
                        rdbFilterOff.Checked = !b;
                        cbxFilterType.Text = filterInfo.FilterType.Equals(FilterType.MovingAveraging) ? iResource.GetString("AveValue") : iResource.GetString("FirstOrder");
                        // Device values outside the control's range fall back to defaults: a
                        // coefficient of 0.05, 10 samples and an extremum of 1.
                        try { numericUpDown3.Value = (decimal)filterInfo.FirstFilterCoefficient; }
                        catch { numericUpDown3.Value = 0.05M; }
                        try { numericUpDown2.Value = filterInfo.SampleQuantity; }
                        catch { numericUpDown2.Value = 2 * 5; }
                        try
                        {
                            // The extremum maximum must be set before its value, or an otherwise
                            // valid value could exceed the previous limit.
                            numericUpDown1.Maximum = (int)(numericUpDown2.Value - 0.01M) / 2;
                            numericUpDown1.Value = filterInfo.LogarithmExtremum;
                        }
                        catch { numericUpDown1.Value = 1; }
                    }

                    // Any value other than 4 or 5 selects 6 digits. Telveria601 keeps the default
                    // of 5 set before the reads.
                    if (res == DisplayDigit.Digit4)
                    {
                        rbtnDigit6.Checked = false;
                        rbtnDigit5.Checked = false;
                        rbtnDigit4.Checked = true;
                        Resolution = 4;
                    }
                    else if(res==DisplayDigit.Digit5)
                    {
                        rbtnDigit6.Checked = false;
                        rbtnDigit5.Checked = true;
                        rbtnDigit4.Checked = false;
                        Resolution = 5;

                    }
                    else
                    {
                        rbtnDigit6.Checked = true;
                        rbtnDigit5.Checked = false;
                        rbtnDigit4.Checked = false;
                        Resolution = 6;
                    }

                    if (!IsDPG4)
                    {
                        cbxContents.Items.Clear();
                        cbxContents.Items.AddRange(dic.Values.ToArray());
                        int id = (int)instrument.GetSubViewDisplayInfo();
                        // The device's sub-view id is used directly as a dic key.
                        cbxContents.Text = dic[id];
                    }

                    lblModel.Text = instrument.Model;
                    lblSN.Text = instrument.SerialNumber;
                    // Only the text before the first comma is shown, the same part the constructor
                    // parses. An empty version text gives an empty label.
                    lblVersion.Text = instrument.Version.Text.Split(',').FirstOrDefault() ?? string.Empty;
                    lblRange.Text = string.Format("({0} to {1}){2}", pRange.LowerValue, pRange.UpperValue, pRange.Unit.Symbol);
                    // The same localized text is also stored in the instrument's FunOfSave
                    // property.
                    lblDataLogging.Text = instrument.FunOfSave = iResource.GetString("DataLogFunction_Available");
                   
                    lblPressure.Text = DataConverter.Round(pStruct.Pressure.Value, pressureDigits).ToString() + pStruct.Pressure.Unit.Symbol;
                    cbxPressureUnit.Text = pStruct.Pressure.Unit.Symbol;
                    cbxPressureType.Text = instrument.PressureType.Equals(PressureType.Gauge) ? iResource.GetString("PressureForm_G") : iResource.GetString("PressureForm_A");
                    lblLowerPeak.Text = DataConverter.Round(pPeak.LowerValue, pressureDigits).ToString() + pPeak.Unit.Symbol;
                    lblUpperPeak.Text = DataConverter.Round(pPeak.UpperValue, pressureDigits).ToString() + pPeak.Unit.Symbol;
                    lblTemperature.Text = pStruct.Temperature.Value.ToString() + pStruct.Temperature.Unit.Symbol;
                    lblBattery.Text = battery;

                    if(!IsConST210)
                    {
                        // This reads entry 0 of the custom-unit list, which must not be empty
                        // here. A NaN coefficient or a blank name leaves the control unchanged.
                        if (!Double.IsNaN((double)customUnit[0].Coefficients) && !string.IsNullOrWhiteSpace(customUnit[0].CustomeUnitName))
                        {
                            nudCustomUnit.Value = customUnit[0].Coefficients;
                        }
                    }
                    try
                    {
                        nudRateTime.Value = pressureRate.RateSeconds;
                        nudRateCounts.Value = pressureRate.RateCounts;
                        // Fast maps to rdbRateL and everything else to rdbRateN. SaveConfigs maps
                        // rdbRateN back to Normal and otherwise to Fast, so a value read and then
                        // saved is unchanged.
                        if (pressureRate.RateMode == Selbera.Comm.Devices.DPG2.RateMode.Fast)
                        {
                            rdbRateL.Checked = true;
                            rdbRateN.Checked = false;
                        }
                        else
                        {
                            rdbRateL.Checked = false;
                            rdbRateN.Checked = true;
                        }
                    }
                    catch
                    {
                        // The fallback rate is used when device values fall outside 1 to 10.
                        nudRateTime.Value = 1;
                        nudRateCounts.Value = 10;
                        rdbRateL.Checked = false;
                        rdbRateN.Checked = true;
                    }

                    // A DateTimePicker throws when the value lies outside its MinDate to MaxDate
                    // range. That would end the fill here, and the outer catch would restore the
                    // panel.
                    dtDateTime.Value = dateTime;
                    
                    if (!IsConST210)
                    {
                        rdbTareON.Checked = (tareData.TareState == OpenCloseState.On ? true : false);
                        rdbTareOFF.Checked = !(rdbTareON.Checked);
                        try
                        {
                            decimal tareValue = (decimal)tareData.TarePressure.Value;
                            // The tare is clamped to ±999999 so that an out-of-range device value
                            // does not throw.
                            if (tareValue > nudTARE.Maximum)
                                nudTARE.Value = nudTARE.Maximum;
                            else if (tareValue < nudTARE.Minimum)
                                nudTARE.Value = nudTARE.Minimum;
                            else
                                nudTARE.Value = tareValue;
                        }
                        catch (Exception ex)
                        {
                            LogWrapper.Exception(ex);
                        }
                    }

                    try
                    {
                        // Out-of-range backlight values fall back to 100 % brightness and 600 for
                        // the backlight time.
                        nudBackPercent.Value = backInfo.BrightnessPercent;
                        nudBackTime.Value = backInfo.BackLightTime;
                    }
                    catch
                    {
                        nudBackPercent.Value = 100;
                        nudBackTime.Value = 600;
                    }

                    if (autoPowerOff.AutoPowerOffState.Equals(OpenCloseState.On))
                    {
                        cbxAutoPowerOffTime.Text = autoPowerOff.AutoPowerOffTime.ToString();
                        rdbAutoPowerOffON.Checked = true;
                    }
                    else
                    {
                        // When auto power-off is off, the time box still needs a parseable value,
                        // because SaveConfigs always runs int.Parse on it.
                        cbxAutoPowerOffTime.Text = "15";
                        rdbAutoPowerOffOff.Checked = true;
                    }

                    // The controls are re-enabled and polling restarts only after every control
                    // has been filled. btnDataLogging is enabled here, but the recovery path below
                    // does not enable it.
                    pnlInfo.Enabled = true;
                    tabLogging.Enabled = true;
                    btnDataLogging.Enabled = true;
                    this.Cursor = Cursors.Arrow;
                    tsslPrompt.Text = iResource.GetString("Ready");
                    timer1.Start();
                }));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                try
                {
                    // This recovery path runs when a read or the UI fill has thrown. Invoke can
                    // itself fail if the form is already gone, so that failure is logged
                    // separately.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        pnlInfo.Enabled = true;
                        tabLogging.Enabled = true;
                        this.Cursor = Cursors.Arrow;
                        tsslPrompt.Text = iResource.GetString("Ready");
                        timer1.Start();
                    }));
                }
                catch (Exception ex2)
                {
                    LogWrapper.Exception(ex2);
                }
            }
        }

        private void SaveConfigs(object param)
        {
            try
            {
                // The controls are changed on the UI thread. All device writes then run inside
                // one UI-thread Invoke under lockobj.
                this.Invoke(new MethodInvoker(() =>
                {
                    this.Cursor = Cursors.WaitCursor;
                    timer1.Stop();
                    pnlInfo.Enabled = false;
                    tabLogging.Enabled = false;
                    tsslPrompt.Text = iResource.GetString("Message_SavingSettings");//正在保存配置...
                }));

                // The device writes run inside Invoke on the UI thread, so the window does not
                // respond until the whole write block ends, even though SaveConfigs was started on
                // a worker thread.
                this.Invoke(new MethodInvoker(() =>
                {
                    lock (lockobj)
                    {
                        // Each setter's result is combined into b, but b is never reported. The
                        // auto power-off result is not included.
                        bool b = instrument.SetCurrentUnit(cbxPressureUnit.Text);
                        if (!IsConST210) {
                            b &= instrument.SetCustomUnit((double)nudCustomUnit.Value);
                    }
                        b &= instrument.SavePressureUnits(true);
                        b &= instrument.SetPressureType(cbxPressureType.Text == iResource.GetString("PressureForm_G")
                        ? PressureType.Gauge : PressureType.Absolute);

                        if (!IsDPG4)
                        {
                            // The sub-view is found by reverse lookup of the localized text in
                            // dic. An unmatched text gives key 0.
                            int no = dic.Where(t => t.Value.Equals(cbxContents.Text)).Select(t => t.Key).LastOrDefault();
                            Selbera.Comm.Devices.DPG2.Data.Enums.DPG3SubViewType type=Selbera.Comm.Devices.DPG2.Data.Enums.DPG3SubViewType.None;
                            // Enum.TryParse accepts any integer string, so key 0 to 8 becomes the
                            // sub-view value with that number.
                            if (Enum.TryParse(no.ToString(),out type))
                            {
                                b &= instrument.SetSubViewDisplayInfo(type);
                            }
                        }

                        // Only a checked 4 or 5 radio sends 4 or 5, and every other case sends 6.
                        // On a DPG4, rbtnDigit6 is hidden, but it can still be the checked state
                        // that RefreshUI set.
                        if(!IsConST210) b &= instrument.SetDisplayDigit(rbtnDigit4.Checked ? 4 : (rbtnDigit5.Checked ? 5 : 6));

                        if (chkSyncSystemTime.Checked)
                        {
                            // Both the date and the time are sent, using the same "yyyy-MM-dd
                            // HH:mm:ss" string.
                            string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            b &= instrument.SetRTCDate(datetime);
                            b &= instrument.SetRTCTime(datetime);
                        }
                        else
                        {
                            string datetime = dtDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                            b &= instrument.SetRTCDate(datetime);
                            b &= instrument.SetRTCTime(datetime);
                        }

                        b &= instrument.SetPressureRate(new PressureRate
                        {
                            RateMode = rdbRateN.Checked ? Selbera.Comm.Devices.DPG2.RateMode.Normal : Selbera.Comm.Devices.DPG2.RateMode.Fast,
                            RateCounts = (int)nudRateCounts.Value,
                            RateSeconds = (int)nudRateTime.Value,
                        });

                        // On a DPG4 the brightness control is disabled, but its value, which came
                        // from the last read, is sent anyway.
                        b &= instrument.SetBackLightingInfo(new BackLightStruct
                        {
                            BrightnessPercent = (int)nudBackPercent.Value,
                            BackLightTime = (int)nudBackTime.Value
                        });

                        if (!IsConST210)
                        {
                            if (rdbTareON.Checked)
                            {
                                // The tare value is sent in the unit named by labTareUnit, which
                                // the unit-change handler sets. A text that Unit.Parse rejects
                                // throws here and ends the write block.
                                b &= instrument.SetTareData(new PressureTare()
                                {
                                    TarePressure = new Selbera.Domain.Mechanics.Pressure
                                    {
                                        Value = (double)nudTARE.Value,
                                        Unit = Unit.Parse(labTareUnit.Text),
                                    },
                                    TareState = OpenCloseState.On
                                });
                            }
                            else
                            {
                                // Switching the tare off sends only the state, and TarePressure
                                // keeps its default value.
                                b &= instrument.SetTareData(new PressureTare()
                                {
                                    TareState = OpenCloseState.Off
                                });
                            }
                        }

                        // When the time box is not a number, int.Parse throws. That happens before
                        // the filter write, so the filter settings are not sent, and the catch
                        // below logs the error.
                        instrument.SetAutoPowerOffTime(new AutoPowerOff()
                        {
                            AutoPowerOffState = rdbAutoPowerOffON.Checked ? OpenCloseState.On : OpenCloseState.Off,
                            AutoPowerOffTime = int.Parse(cbxAutoPowerOffTime.Text)
                        });
                        if (!IsConST210) {
                            FilterType filterType = FilterType.None;
                        if (!rdbFilterOff.Checked)
                        {
                            if (cbxFilterType.Text.Equals(iResource.GetString("FirstOrder"))) filterType = FilterType.FirstOrder;
                            else filterType = FilterType.MovingAveraging;
                        }
                        FilterStruct filterInfo = new FilterStruct()
                        {
                            FilterType = filterType,
                            FirstFilterCoefficient = (double)numericUpDown3.Value,
                            SampleQuantity = (int)numericUpDown2.Value,
                            LogarithmExtremum = (int)numericUpDown1.Value
                        };
                        b &= instrument.SetFilterInfo(filterInfo); 
                        }
                }
                }));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // The UI is always reloaded from the device after a save, even a failed one. This
                // re-enables the controls and restarts polling.
                RefreshUI(null);
            }
        }

        #endregion


        /// <summary>
        /// Maps a theme name to a form background colour and to a base colour and halo colour for
        /// SetBase. For example, "Dark" uses base 87, 61, 53, whose brightness is below 0.5, so tab
        /// text becomes 163, 132, 119 and the strip background becomes 63, 53, 65.
        /// </summary>
        public void SetStyle(string Name)
        {
            Color selColor = Color.White;
            switch (Name)
            {
                case "Dark":
                    this.BackColor = Color.FromArgb(88, 77, 69);
                    selColor = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, selColor);
                    break;
                case "Nature":
                    this.BackColor = Color.FromArgb(78, 127, 52);
                    selColor = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, selColor);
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
        /// Derives every ribbon colour from one base RGB by fixed offsets. Tab strips, pages,
        /// panels and buttons get the base colour or shifted versions of it, and the text colour
        /// depends on the base brightness. Only controls reached through panel1 are affected.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            this.SuspendLayout();
            // Only the direct children of panel1 are restyled, and each type must match exactly,
            // so subclasses are skipped.
            foreach (Control ctrl in panel1.Controls)
            {
                // The strip renderer's base colour is the base shifted by (+4, +3, +3). The
                // default base 215, 227, 242 gives 219, 230, 245. This shift and the strip
                // background one have no catch around them.
                if (typeof(RibbonStyle.TabStrip) == ctrl.GetType())
                {
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)ctrl).Renderer).HaloColor = HaloColor;
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)ctrl).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    for (int i = 0; i < ((RibbonStyle.TabStrip)ctrl).Items.Count; i++)
                    {
                        RibbonStyle.Tab bt = ((RibbonStyle.Tab)((RibbonStyle.TabStrip)ctrl).Items[i]);
                        // Dark bases get lighter text and light bases get darker text. If the
                        // offset pushes a channel outside 0–255, FromArgb throws and the catch
                        // uses near-white or near-black instead. For example, R=215, G=227, B=242
                        // gives 119, 136, 156.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try
                            {
                                bt.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch
                            {
                                bt.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            try
                            {
                                bt.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                bt.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    // The strip background is the base colour shifted by (-24, -8, +12). The
                    // default base 215, 227, 242 gives 191, 219, 254.
                    ctrl.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                if (typeof(RibbonStyle.TabPageSwitcher) == ctrl.GetType())
                {
                    ctrl.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control p in ctrl.Controls)
                    {
                        if (typeof(RibbonStyle.TabStripPage) == p.GetType())
                        {
                            ((RibbonStyle.TabStripPage)p).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonStyle.TabStripPage)p).BaseColorOn = Color.FromArgb(R, G, B);
                            foreach (Control tp in p.Controls)
                            {
                                // A panel's highlighted colour is the base shifted by (+16, +11,
                                // +6). The default base gives 231, 238, 248.
                                if (typeof(RibbonStyle.TabPanel) == tp.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            tp.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            tp.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            tp.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            tp.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    ((RibbonStyle.TabPanel)tp).BaseColor = Color.FromArgb(R, G, B);
                                    ((RibbonStyle.TabPanel)tp).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    foreach (Control ct in tp.Controls)
                                    {
                                        // Ribbon buttons use the base colour as their info colour
                                        // and get the same light or dark text rule as the tabs.
                                        if (typeof(RibbonStyle.RibbonButton) == ct.GetType())
                                        {
                                            ((RibbonStyle.RibbonButton)ct).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonStyle.RibbonButton btn = ((RibbonStyle.RibbonButton)ct);
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    btn.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    btn.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    btn.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    btn.ForeColor = Color.FromArgb(10, 10, 10);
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
            // ResumeLayout(false) does not force an immediate layout pass, because only colours
            // were changed.
            this.ResumeLayout(false);
        }
    }
}
