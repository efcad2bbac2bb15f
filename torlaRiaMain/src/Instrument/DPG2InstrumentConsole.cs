/*
 * Shows and edits the settings of one connected DPG2 pressure gauge in a form. The constructor
 * checks the version the device reports, builds the controls and prepares a timer. On Load, a
 * background thread runs RefreshUI, which reads every setting from the device, fills the controls
 * and then starts the timer. Each timer tick refreshes pressure, peaks, range, temperature and
 * battery. Ribbon buttons send single commands under lockobj. The save button copies the control
 * values on the UI thread, writes them to the device from a worker thread, and ends with a fresh
 * RefreshUI. Worker threads touch controls only through Invoke, and thrRefresh holds the latest
 * load or save thread so that closing waits for it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

using torlaRia.Main.Resource;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPG2;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.IO;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Mechanics;
using Selbera.Domain;
using RibbonStyle;


namespace torlaRia.Main.Instrument
{
    public partial class DPG2InstrumentConsole : Form
    {
        //基本信息
        private string gaugeName;//客户自定义规管名称
        //计量器实例
        private iDPG2 instrument = null;
        //读取状态
        private object lockobj = new object();
        //UI刷新线程
        private Thread thrRefresh = null;
        //上次刷新时间
        private DateTime dtLastRefresh = DateTime.Now;
        /// <summary>
        /// Number of display digits (4, 5 or 6) passed to DataLengthRound.GetDigits when pressures
        /// are rounded for display. RefreshUI sets it from the device setting, and each timer tick
        /// resets it to 4 or 5.
        /// </summary>
        private int _Resolution = 5;
        public int Resolution
        {
            get { return _Resolution; }
            set 
            {
                _Resolution = value;                
            }
        }
        private int _DecimalDigits = 0;
        public int DecimalDigits
        {
            get { return _DecimalDigits; }
            set { _DecimalDigits = value; }
        }
        //刷新UI工具
        private System.Timers.Timer timer1 = new System.Timers.Timer(2000);
        #region 界面初始化
        /// <summary>
        /// The instrument passed in is used as an iDPG2 for every device call in this form.
        /// </summary>
        public DPG2InstrumentConsole(iInstrument inst)
        {
            instrument = inst as iDPG2;
            try
            {
                Selbera.Comm.Data.Common.iVersion dversionnew = new Selbera.Comm.Data.Common.iVersion("DPG V", 2, 0, 3, 5);
                string[] dpgversions = instrument.DeviceInstance.GetVersion().Result.Split(',');
                string dpgversion = dpgversions[0];
                string[] dpgversion_change = dpgversion.Split('.');
                Selbera.Comm.Data.Common.iVersion dpgversionold = new Selbera.Comm.Data.Common.iVersion("DPG V", int.Parse(dpgversion_change[0].Replace("DPG V", "")), int.Parse(dpgversion_change[1]), int.Parse(dpgversion_change[2]), int.Parse(dpgversion_change[3]));
                if (dpgversionold < dversionnew)
                {
                    System.Windows.Forms.MessageBox.Show(iResource.GetString("Instrumentlow"));
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            // InitializeComponent must run before InitializeUI, because InitializeUI writes to the
            // controls it creates.
            InitializeComponent();
            InitializeUI(inst); 
        }
        private void tab1_Click(object sender, EventArgs e)
        {
            if (tabInstrument.SelectedTab.Equals(tabSetting))
            {
            }
        }
        //定时器每2秒触发后，读取值刷新UI
        void Timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer repeats on its own, so it is stopped for the length of the tick. This
            // keeps a slow round of device reads from overlapping the next tick, and the finally
            // block starts it again.
            timer1.Stop();
            try
            {
                // When the form is disposed or the device is absent, nothing is read and the next
                // attempt is pushed out to 10 s. A present device brings the interval back to 2 s.
                if (IsDisposed || !instrument.IsExist())
                {
                    timer1.Interval = 10000;
                    return;
                }
                else
                {
                    timer1.Interval = 2000;
                }
                // Only the four-digit reply maps to 4 here; every other reply maps to 5.
                Resolution = instrument.GetDisplayDigit() == DisplayDigit.Four ?4: 5;
                Selbera.Domain.Mechanics.PressureRange pRange = instrument.GetPressureRange();
                Selbera.Comm.Devices.DPG2.PressureStruct pressure = instrument.GetPressureStruct(PressureStructType.AllOfThem);
                // Decimal places for this tick come from the range, the current pressure unit and
                // Resolution. The same count is applied to the pressure and both peaks below.
                int pDigits = DataLengthRound.GetDigits(pRange, pressure.Pressure.Unit.Value, Resolution);
                string presssureUnit = instrument.GetPressureUnit();
                Selbera.Domain.Mechanics.PressureRange peak = instrument.GetPeakData();
                string battery = instrument.GetBattery();
                // This handler runs on a thread-pool thread, so the label updates are passed to
                // the UI thread. Invoke blocks until they have run, and their own failures are
                // logged inside.
                this.Invoke(new MethodInvoker(() =>
                {
                    try
                    {
                        lblPressure.Text = DataConverter.Round(pressure.Pressure.Value, pDigits).ToString() + presssureUnit;
                        lblLowerPeak.Text =DataConverter.Round(peak.LowerValue, pDigits).ToString() + presssureUnit;
                        lblUpperPeak.Text = DataConverter.Round(peak.UpperValue, pDigits).ToString() + presssureUnit;
                        //温度值不考虑分辨率，显示原始值
                        lblTemperature.Text = pressure.Temperature.Value + pressure.Temperature.Unit.Symbol;
                        lblRange.Text = string.Format("({0} ~ {1}) {2}", pRange.LowerValue, pRange.UpperValue, presssureUnit);
                        // Battery text changes at most once per minute. dtLastRefresh starts at
                        // form creation, so the first change here comes about 60 s after that,
                        // while RefreshUI fills the label immediately.
                        if ((DateTime.Now - dtLastRefresh).TotalSeconds > 60)
                        {
                            lblBattery.Text = battery;
                            dtLastRefresh = DateTime.Now;
                        }
                    }
                    catch (Exception exe)
                    {
                        LogWrapper.Exception(exe);
                    }
                })
                );
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // A live form restarts the timer. A disposed form leaves it stopped and closes the
                // device connection if it is still open.
                if (!IsDisposed) timer1.Start();
                else if(instrument.DeviceInstance.Connected) instrument.DeviceInstance.Close();

            }
        }
        #endregion
        /// <summary>
        /// The first full read runs on a background thread so the form can paint while the device
        /// answers. IsBackground keeps that thread from holding the process open.
        /// </summary>
        private void dpgConsole_Load(object sender, EventArgs e)
        {
            thrRefresh = new Thread(RefreshUI);
            thrRefresh.IsBackground = true;
            thrRefresh.Start();
        }
        /// <summary>
        /// While the load or save thread in thrRefresh is alive, closing is cancelled and the user
        /// must close again once it ends. Otherwise, the tick handler is detached before the device
        /// is closed so later ticks no longer reach it, and then the form and the timer are
        /// disposed.
        /// </summary>
        private void dpgInstrumentConsole_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (thrRefresh != null && thrRefresh.IsAlive)
            {
                e.Cancel = true;
            }
            else
            {
                timer1.Elapsed -= Timer1_Elapsed;
                instrument.DeviceInstance.Close();
                Dispose();
                timer1.Dispose();
            }
        }
        private void cbxPressureUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs only when an entry is actually selected; a cleared list or empty text leaves
            // everything as it was.
            if (cbxPressureUnit.SelectedItem == null || string.IsNullOrEmpty(cbxPressureUnit.Text))
            {
                return;
            }
            PressureRange pRange = instrument.GetPressureRange();
            // Decimal places here come from the range and the chosen unit at a fixed resolution of
            // 5, not from Resolution.
            int pDigit = DataLengthRound.GetDigits(pRange, Unit.Parse(cbxPressureUnit.Text).Value, 5);
            // Custom units stop here, so the alarm and tare boxes and their unit labels keep their
            // previous unit.
            if (cbxPressureUnit.Text.ToUpper().Contains("CUSTOM"))
            {
                return;
            }
            // All three boxes get the same number of decimals as the chosen unit. This means a
            // converted value rounded below is not cut further by the control.
            nudAlarmLower.DecimalPlaces = nudTARE.DecimalPlaces = nudAlarmUpper.DecimalPlaces = pDigit;
            #region 切换单位显示对应的alarm值

            PressureAlarm dpgAlarm = instrument.GetAlarmData();
            // The alarm limits are read again from the device, converted from the unit they are
            // stored in to the chosen one, and rounded through a string with pDigit decimals
            // before going into the boxes.
            double alarmLow = PressureConversion.TransferUnit(dpgAlarm.AlarmRange.LowerValue, dpgAlarm.AlarmRange.Unit.Symbol, cbxPressureUnit.Text);
            nudAlarmLower.Value = DataConverter.ICStringToDecimal(DataConverter.DoubleToICString(alarmLow, pDigit));
            double alarmUpper = PressureConversion.TransferUnit(dpgAlarm.AlarmRange.UpperValue, dpgAlarm.AlarmRange.Unit.Symbol, cbxPressureUnit.Text);
            nudAlarmUpper.Value = DataConverter.ICStringToDecimal(DataConverter.DoubleToICString(alarmUpper, pDigit));
            PressureTare pTare = instrument.GetTareData();            
            double tare = PressureConversion.TransferUnit(pTare.TarePressure.Value, pTare.TarePressure.Unit.Symbol, cbxPressureUnit.Text);
            decimal tareC =  DataConverter.ICStringToDecimal(DataConverter.DoubleToICString(tare, pDigit));
            // A tare of zero or below is shown as 0 in the new unit.
            nudTARE.Value = (tareC > 0)? tareC: 0;
            // These unit labels tell SaveConfigs which unit the alarm and tare values are in. They
            // must always match the values shown in the boxes.
            labAlarmLowerUnit.Text=labAlarmUpperUnit.Text= labTareUnit.Text = cbxPressureUnit.Text;
            #endregion
        }
        /// <summary>
        /// The brightness and timeout boxes can be edited only while On is checked. Checking Off
        /// unchecks On and raises this handler again, which disables them.
        /// </summary>
        private void rdbBackOn_CheckedChanged(object sender, EventArgs e)
        {
            nudBackPercent.Enabled = nudBackTime.Enabled = rdbBackOn.Checked;
        }
        private void rdbTareON_CheckedChanged(object sender, EventArgs e)
        {
            // The tare box can be edited only while tare is switched on.
            nudTARE.Enabled = rdbTareON.Checked;
        }
        private void rdbAlarmOn_CheckedChanged(object sender, EventArgs e)
        {
            // Both alarm limit boxes follow the alarm On button together.
            nudAlarmLower.Enabled = nudAlarmUpper.Enabled = rdbAlarmOn.Checked;
        }
        
        /// <summary>
        /// Reloads every setting on a new background thread. The new thread replaces thrRefresh, so
        /// FormClosing waits on the most recent one.
        /// </summary>
        private void btnRefreshAll_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"),iResource.GetString("Message_Info"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return;
            }
            thrRefresh = new Thread(RefreshUI);
            thrRefresh.IsBackground = true;
            thrRefresh.Start();
        }
        private void btnClearPeak_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // lockobj keeps these button commands from interleaving with the write sequence in
            // SaveConfigs. The result message is shown while the lock is still held.
            lock (lockobj)
            {
                if (instrument.ResetPeakData())MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                else MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void btnCancelZero_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            lock (lockobj)
            {
                if (instrument.ResetZeroFunction())MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                else MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void btnZero_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            lock (lockobj)
            {
                // Peaks are cleared only after a successful zero, and the result of ResetPeakData
                // is not checked.
                if (instrument.SetZeroFunction()) { instrument.ResetPeakData(); MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information); }
                else MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void rdbBackLight_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                lock (lockobj)
                {
                    // The result of the command is not shown to the user; only an exception leaves
                    // a trace, in the log.
                    bool isok = instrument.SetBackLight(true);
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
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                lock (lockobj)
                {
                    // Same pattern as switching on: the command runs under lockobj, and only
                    // exceptions are logged.
                    bool isok = instrument.SetBackLight(false);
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
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                lock (lockobj)
                {
                    // Locks the device keypad under lockobj; the returned flag is not used.
                    bool isok = instrument.SetKeypadLock(true);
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
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                lock (lockobj)
                {
                    // Unlocks the keypad. As with the other toggles, a false result goes
                    // unreported.
                    bool isok = instrument.SetKeypadLock(false);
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
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The timer is stopped while the modal data-logging dialog is open, so ticks do not
            // query the device meanwhile. It is started again once the dialog closes.
            timer1.Stop();
            iDPG2Instrument dpg2instrument = new iDPG2Instrument((iDPG2)instrument);
            dpg2instrument.ShowDialog();
            timer1.Start();
        }
        private void rbtCalibration_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            timer1.Stop();
            // The calibration dialog opens only after the password dialog returns OK. The timer
            // stays stopped through both dialogs and restarts in either case.
            Password pw = new Password(false);
            if (pw.ShowDialog() == DialogResult.OK)
            {
                DPG2CalibrationSettings dpgcalibra = new DPG2CalibrationSettings(instrument);
                dpgcalibra.ShowDialog();
            }
            timer1.Start();
        }
        private void btnSettings_Click(object sender, EventArgs e)
        {
            if (!instrument.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The save runs on a background thread stored in thrRefresh. Closing therefore stays
            // blocked until the save and its closing RefreshUI have finished.
            thrRefresh = new Thread(SaveConfigs);
            thrRefresh.IsBackground = true;
            thrRefresh.Start();
        }
       
        private void rbtnCustomName_Click(object sender, EventArgs e)
        {
            // The dialog starts with the current name. On OK, the new name goes into the title as
            // "Model (name)" and into the profile under GaugeName, keyed by serial number, which
            // InitializeUI reads back next time.
            Rename rn = new Rename(gaugeName);
            if (rn.ShowDialog() == DialogResult.OK)
            {
                gaugeName = rn.name;
                Text = string.Format("{0} ({1})", instrument.Model, gaugeName);
                iProfile.SetValue("GaugeName", instrument.SerialNumber, gaugeName, GlobalParameters.ProfileFilePath);
            }
        }
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            // No case in SetStyle matches "Azure", so the default palette is applied.
            SetStyle("Azure");
        }
        #region Form基本设置
       
        private void InitializeUI(iInstrument inst)
        {
            // The palette is applied before any text is set; "Azure" falls through to the default
            // case of SetStyle.
            SetStyle("Azure");
            inst.DiscardString = null;
            tabSetting.Text = iResource.GetString("Form_DevieManage");
            // The stored name is looked up by serial number. A gauge with no stored name is titled
            // with its serial number, giving "Model (serial)".
            string gn = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            gaugeName = string.IsNullOrEmpty(gn) ? inst.SerialNumber : gn;
            Text = string.Format("{0} ({1})", inst.Model, gaugeName);
            // All value labels start empty until the first RefreshUI fills them.
            lblModel.Text = lblSN.Text = lblDataLogging.Text = lblVersion.Text =lblRange.Text= lblBattery.Text = lblPressure.Text = lblTemperature.Text = lblLowerPeak.Text = lblUpperPeak.Text =string.Empty;
            // The tick handler is attached here, but the timer stays stopped. RefreshUI starts it
            // once the first full read is on screen, so ticks never run before the controls hold
            // device data.
            timer1.Elapsed += Timer1_Elapsed;
            timer1.Interval = 2000;
            timer1.Stop();
        }
        /// <summary>
        /// Loads the whole screen from the device in three steps. First, an Invoke locks the panels
        /// and stops the timer. Then all device reads run on the calling worker thread. Finally, a
        /// second Invoke fills the controls and re-enables everything. Any exception sends control
        /// to the catch, which restores the panels, cursor and timer.
        /// </summary>
        private void RefreshUI(object param)
        {
            try
            {
                //控件状态设置：disable some buttons to aviod conflict
                this.Invoke(new MethodInvoker(() =>
                {
                    this.Cursor = Cursors.WaitCursor;
                    timer1.Stop();
                    pnlInfo.Enabled = false;
                    tabLogging.Enabled = false;
                    (instrument.DeviceInstance as BaseDevice).Policy.RequestTimeOut = 500;
                    // Each request gets 500 ms to answer. The limit rises to 1000 ms when the
                    // connection uses either of the two BLE settings types.
                    if ((instrument.DeviceInstance.CommInstance as IClient).Settings is BLECommSettings || (instrument.DeviceInstance.CommInstance as IClient).Settings is BLEDCommSettings)
                    {
                        (instrument.DeviceInstance as BaseDevice).Policy.RequestTimeOut = 1000;
                    }
                    tsslPrompt.Text = iResource.GetString("Message_ReadingSettings");
                })
                );

                // Every device read happens here, between the two Invoke calls, so the UI thread
                // stays free while the device answers.
                List<Selbera.Domain.Unit> units = instrument.GetPressureSupportUnit();
                iResponse<DisplayDigit> digit = instrument.DeviceInstance.GetDisplayDigit();
                PressureRange pRange = instrument.GetPressureRange();
                Selbera.Comm.Devices.DPG2.PressureStruct pStruct = instrument.GetPressureStruct(PressureStructType.AllOfThem);
                // pressureDigits uses the Resolution set before this call. The display-digit
                // branch below affects rounding only from the next refresh or tick on.
                int pressureDigits = DataLengthRound.GetDigits(pRange, pStruct.Pressure.Unit.Value, Resolution);
                PressureRange pPeak = instrument.GetPeakData();
                string battery = instrument.GetBattery();
                List<CustomUnitStruct> customeUnit = instrument.GetCustomUnits();
                PressureRate pressureRate = instrument.GetPressureRate();
                DateTime dateTime = instrument.GetRTCTime();

                PressureTare tareData = instrument.GetTareData();
                PressureAlarm alarmData = instrument.GetAlarmData();
                OpenCloseState bState = instrument.GetBackLightingState();
                BackLightStruct backInfo = instrument.GetBackLightingInfo();
                this.Invoke(new MethodInvoker(() =>
                    {
                        // An empty unit list throws inside the Invoke. The outer catch logs it and
                        // re-enables the panels, the cursor and the timer.
                        if (units.Count > 0)
                        {
                            cbxPressureUnit.Items.Clear();
                            foreach (Unit u in units)
                            {
                                cbxPressureUnit.Items.Add(u.Symbol);
                            }
                        }
                        else
                        {
                            throw new Exception();
                        }
                        // Four and Five give Resolution 4 and 5; any other reply selects the
                        // six-digit button and Resolution 6.
                        if (digit.Result == DisplayDigit.Four)
                        {
                            rbtnDigit6.Checked =  false;
                            rbtnDigit5.Checked = false;
                            rbtnDigit4.Checked = true;
                            Resolution = 4;
                        }
                        else if (digit.Result == DisplayDigit.Five)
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
                        lblModel.Text = instrument.Model;
                        lblSN.Text = instrument.SerialNumber;
                        lblVersion.Text = instrument.Version.Text;
                        lblRange.Text = string.Format("({0} to {1}){2}", pRange.LowerValue, pRange.UpperValue, pRange.Unit.Symbol);
                        // The same text is stored on the instrument and shown in the label.
                        lblDataLogging.Text = instrument.FunOfSave = iResource.GetString("DataLogFunction_Available");
                        lblPressure.Text = DataConverter.Round(pStruct.Pressure.Value, pressureDigits).ToString() + pStruct.Pressure.Unit.Symbol;
                        // Setting the text selects the matching entry when the symbol is in the
                        // list. That raises cbxPressureUnit_SelectedIndexChanged, which queries
                        // alarm and tare data. The lines below then overwrite those boxes with the
                        // raw device values and their own units, so each box and its unit label
                        // stay in step.
                        cbxPressureUnit.Text = pStruct.Pressure.Unit.Symbol;
                        lblLowerPeak.Text = DataConverter.Round(pPeak.LowerValue, pressureDigits).ToString() + pPeak.Unit.Symbol;
                        lblUpperPeak.Text = DataConverter.Round(pPeak.UpperValue, pressureDigits).ToString() + pPeak.Unit.Symbol;
                        lblTemperature.Text = pStruct.Temperature.Value + pStruct.Temperature.Unit.Symbol;
                        lblBattery.Text = battery;
                        // Only the first custom unit is used. Its coefficient is shown only when
                        // it is a number and its name is not blank. An empty list throws here and
                        // ends up in the outer catch.
                        if (!double.IsNaN((double)customeUnit[0].Coefficients) && !string.IsNullOrWhiteSpace(customeUnit[0].CustomeUnitName))
                        {
                            nudCustomUnit.Value = customeUnit[0].Coefficients;
                        }
                        // NumericUpDown throws when given a value outside its Minimum to Maximum
                        // range. For example, a rate of 0 seconds fails against a minimum of 1,
                        // and the throw leaves the remaining fields unfilled.
                        nudRateTime.Value = pressureRate.RateSeconds;
                        nudRateCounts.Value = pressureRate.RateCounts;
                        if (pressureRate.RateMode == RateMode.Limited)
                        {
                            rdbRateL.Checked = true;
                            rdbRateN.Checked = false;
                        }
                        else
                        {
                            rdbRateL.Checked = false;
                            rdbRateN.Checked = true;
                        }
                        dtDateTime.Value = dateTime;
                        // The On and Off pairs are set explicitly from the device state, and the
                        // matching CheckedChanged handler enables or disables the value boxes.
                        rdbTareON.Checked = (tareData.TareState == OpenCloseState.Opened) ? true : false;
                        rdbTareOFF.Checked = !rdbTareON.Checked;
                        try
                        {
                            // The tare is clamped to the box range, so 1200000 becomes 999999 and
                            // -1200000 becomes -999999. A failure in this block is logged without
                            // stopping the rest.
                            decimal LMTTARE = (decimal)tareData.TarePressure.Value;
                            if (LMTTARE > nudTARE.Maximum)
                                nudTARE.Value = nudTARE.Maximum;
                            else if (LMTTARE < nudTARE.Minimum)
                                nudTARE.Value = nudTARE.Minimum;
                            else
                                nudTARE.Value = LMTTARE;
                            labTareUnit.Text = tareData.TarePressure.Unit.Symbol;
                        }
                        catch (Exception ex)
                        {
                            LogWrapper.Exception(ex);
                        }
                        rdbAlarmOn.Checked = (alarmData.AlarmState == OpenCloseState.Opened) ? true : false;
                        rdbAlarmOFF.Checked = !rdbAlarmOn.Checked;
                        // The alarm limits are not clamped, so a value beyond ±999999 throws to
                        // the outer catch.
                        nudAlarmLower.Value = (decimal)alarmData.AlarmRange.LowerValue;
                        nudAlarmUpper.Value = (decimal)alarmData.AlarmRange.UpperValue;
                        labAlarmLowerUnit.Text = labAlarmUpperUnit.Text = alarmData.AlarmRange.Unit.Symbol;
                        rdbBackOn.Checked = (bState == OpenCloseState.Opened ? true : false);
                        rdbBackOFF.Checked = !rdbBackOn.Checked;
                        nudBackPercent.Value = backInfo.BrightnessPercent;
                        nudBackTime.Value = backInfo.BackLightTime;

                        // Panels, cursor, status text and timer are restored only on this path and
                        // in the outer catch, so every exit from RefreshUI starts the timer again.
                        pnlInfo.Enabled = true;
                        tabLogging.Enabled = true;
                        btnDataLogging.Enabled = true;
                        this.Cursor = Cursors.Arrow;
                        tsslPrompt.Text = iResource.GetString("Ready");
                        timer1.Start();
                    })
                    );
            }
            catch(Exception exe)
            {
                LogWrapper.Exception(exe);
                // The recovery also goes through Invoke. If it fails too, for example because the
                // form is already gone, that failure is only logged.
                try
                {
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
        /// <summary>
        /// Writes the edited settings to the device. It copies every control value on the UI
        /// thread, then sends the whole sequence under lockobj from this worker thread. It always
        /// finishes by reloading the screen from the device.
        /// </summary>
        private void SaveConfigs(object param)
        {
            try
            {
                string unitText = null, alarmUnitText = null, tareUnitText = null;
                decimal customUnit = 0, rateCounts = 0, rateTime = 0, backPercent = 0, backTime = 0, alarmLower = 0, alarmUpper = 0, tareValue = 0;
                bool digit4 = false, syncTime = false, rateN = false, backOn = false, alarmOn = false, tareOn = false;
                DateTime dtDevValue = DateTime.Now;
                // Controls cannot be read safely from a worker thread, so their values are copied
                // into locals on the UI thread before any device call is made.
                this.Invoke(new MethodInvoker(() =>
                {
                    tsslPrompt.Text = iResource.GetString("Message_SavingSettings");
                    unitText = cbxPressureUnit.Text;
                    customUnit = nudCustomUnit.Value;
                    digit4 = rbtnDigit4.Checked;
                    syncTime = chkSyncSystemTime.Checked;
                    dtDevValue = dtDateTime.Value;
                    rateN = rdbRateN.Checked;
                    rateCounts = nudRateCounts.Value;
                    rateTime = nudRateTime.Value;
                    backOn = rdbBackOn.Checked;
                    backPercent = nudBackPercent.Value;
                    backTime = nudBackTime.Value;
                    alarmOn = rdbAlarmOn.Checked;
                    alarmLower = nudAlarmLower.Value;
                    alarmUpper = nudAlarmUpper.Value;
                    // The alarm unit is taken from the lower-limit label. Both alarm labels are
                    // always set together, so they carry the same text.
                    alarmUnitText = labAlarmLowerUnit.Text;
                    tareOn = rdbTareON.Checked;
                    tareValue = nudTARE.Value;
                    tareUnitText = labTareUnit.Text;
                }));
                // Each call's result is stored in isok and overwritten by the next. A failed step
                // therefore does not stop the steps after it.
                lock (lockobj)
                {
                    bool isok = false;
                    // The unit is set first, then the custom-unit coefficient, then
                    // SavePressureUnits.
                    isok = instrument.SetCurrentUnit(unitText);
                    isok = instrument.SetCustomUnit((double)customUnit);
                    isok = instrument.SavePressureUnits(true);
                   
                    isok = instrument.SetDisplayDigit(digit4? 4:5);
                    // Date and time are sent as the same "yyyy-MM-dd HH:mm:ss" string. With sync
                    // checked, the clock is read at send time; otherwise, the picker value copied
                    // earlier is used.
                    if (syncTime)
                    {
                        string dtSystem = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        isok = instrument.SetRTCDate(dtSystem);
                        isok = instrument.SetRTCTime(dtSystem);
                    }
                    else
                    {
                        string dtDev = dtDevValue.ToString("yyyy-MM-dd HH:mm:ss");
                        isok = instrument.SetRTCDate(dtDev);
                        isok = instrument.SetRTCTime(dtDev);
                    }
                    PressureRate pRate = new PressureRate();
                    // The N button selects Normal mode, otherwise Limited; the counts and seconds
                    // are sent in either mode.
                    pRate.RateMode = rateN ? RateMode.Normal : RateMode.Limited;
                    pRate.RateCounts = (int)rateCounts;
                    pRate.RateSeconds = (int)rateTime;
                    isok = instrument.SetPressureRate(pRate);
                    // Brightness and timeout go to the device only when the backlight is switched
                    // on. Switching it off sends just the off command.
                    if (backOn)
                    {
                        isok = instrument.SetBackLight(true);

                        BackLightStruct blStruct = new BackLightStruct();
                        blStruct.BrightnessPercent = (int)backPercent;
                        blStruct.BackLightTime = (int)backTime;
                        isok = instrument.SetBackLightingInfo(blStruct);//不管背光灯设置是否成功，都需设置背光等参数，

                    }
                    else
                    {
                        isok = instrument.SetBackLight(false);

                    }
                    if (alarmOn)
                    {
                            // The limits are sent with the unit parsed from the label. That is why
                            // cbxPressureUnit_SelectedIndexChanged and RefreshUI keep the label
                            // matching the boxes.
                            PressureAlarm alarm = new PressureAlarm();
                            alarm.AlarmRange = new PressureRange();
                            alarm.AlarmRange.LowerValue = (double)alarmLower;
                            alarm.AlarmRange.UpperValue = (double)alarmUpper;
                            alarm.AlarmRange.Unit = Unit.Parse(alarmUnitText);

                            alarm.AlarmState = OpenCloseState.Opened;
                            isok = instrument.SetAlarmData(alarm);
                    }
                    else
                    {
                        // A closed alarm is sent with only its state and no range.
                        PressureAlarm alarm = new PressureAlarm();
                        alarm.AlarmState = OpenCloseState.Closed;
                        isok = instrument.SetAlarmData(alarm);
                    }
                    if (tareOn)
                    {
                            // The tare value travels with the unit parsed from labTareUnit, the
                            // same pairing used for the alarm.
                            PressureTare tare = new PressureTare();
                            tare.TarePressure = new Pressure();
                            tare.TarePressure.Value = (double)tareValue;
                            tare.TarePressure.Unit = Unit.Parse(tareUnitText);

                            tare.TareState = OpenCloseState.Opened;
                            isok = instrument.SetTareData(tare);
                    }
                    else
                    {
                        // A closed tare is sent with only its state and no pressure.
                        PressureTare tare = new PressureTare();
                        tare.TareState = OpenCloseState.Closed;
                        isok = instrument.SetTareData(tare);
                    }

                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // The finally block reloads the device's actual settings onto the screen on this
                // same worker thread, whether the save succeeded or not.
                RefreshUI(null);
            }
        }
        
        /// <summary>
        /// Maps a style name to a form background and a base colour, then hands the base colour and
        /// halo colour to SetBase. Unknown names, including "Azure", get the default light-blue
        /// palette.
        /// </summary>
        public void SetStyle(string Name)
        {
            Color HaloColor = Color.White;
            // Halo colour stays white unless a case sets it. Dark and Nature store theirs in
            // HaloColor, and the other cases pass a colour directly.
            switch (Name)
            {
                case "Dark":
                    BackColor = Color.FromArgb(88, 77, 69);
                    HaloColor = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, HaloColor);
                    break;
                case "Nature":
                    BackColor = Color.FromArgb(78, 127, 52);
                    HaloColor = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, HaloColor);
                    break;
                case "Dawn":
                    BackColor = Color.FromArgb(177, 108, 45);
                    SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;
                case "Corn":
                    BackColor = Color.FromArgb(230, 193, 106);
                    SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;
                case "Chocolate":
                    BackColor = Color.FromArgb(87, 54, 34);
                    SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;
                case "Navy":
                    BackColor = Color.FromArgb(88, 121, 169);
                    SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;
                case "Ice":
                    BackColor = Color.FromArgb(235, 243, 236);
                    SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));
                    break;
                case "Vanilla":
                    BackColor = Color.FromArgb(233, 243, 213);
                    SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));
                    break;
                case "Canela":
                    BackColor = Color.FromArgb(235, 226, 197);
                    SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));
                    break;
                case "Cake":
                    BackColor = Color.FromArgb(235, 213, 197);
                    SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));
                    break;
                default:
                    BackColor = Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }
        /// <summary>
        /// Recolours the ribbon controls directly inside panel1. Tabs, panels and buttons get a
        /// text colour that is lighter or darker than the base, the strip and page switcher get
        /// shifted backgrounds, and the pages and panels get the base colour. Type checks use exact
        /// type equality, so subclasses are skipped.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)//第4项设置文字颜色
        {
            // Layout is suspended while many colours change, then resumed without forcing a layout
            // pass.
            SuspendLayout();
            foreach (Control c in panel1.Controls)
            {
                if (typeof(TabStrip) == c.GetType())
                {
                    (((TabStrip)c).Renderer as TabStripProfessionalRenderer).HaloColor = HaloColor;
                    (((TabStrip)c).Renderer as TabStripProfessionalRenderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    for (int i = 0; i < ((TabStrip)c).Items.Count; i++)
                    {
                        Tab item = (Tab)((TabStrip)c).Items[i];
                        // Dark bases get lighter text and light bases get darker text. For the
                        // default 215,227,242, brightness is (242+215)/2/255 ≈ 0.90, so the text
                        // becomes 119,136,156. For Dark, 87,61,53 gives about 0.27, so the text
                        // becomes 163,132,119.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            // Color.FromArgb throws when a component leaves 0 to 255. The catch
                            // then falls back to near-white or near-black.
                            try { item.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); }
                            catch { item.ForeColor = Color.FromArgb(250, 250, 250); }
                        }
                        else
                        {
                            try { item.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); }
                            catch { item.ForeColor = Color.FromArgb(10, 10, 10); }
                        }
                    }
                    // Strip background is the base shifted by -24, -8, +12, so the default base
                    // gives 191,219,254.
                    c.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                if (typeof(TabPageSwitcher) == c.GetType())
                {
                    // The page switcher gets the same shifted background as the strip, so both
                    // read as one band.
                    c.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control c1 in c.Controls)
                    {
                        if (typeof(TabStripPage) == c1.GetType())
                        {
                            ((RibbonPanel)((TabStripPage)c1)).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonPanel)((TabStripPage)c1)).BaseColorOn = Color.FromArgb(R, G, B);
                            // Only TabPanel children of each page are recoloured: text by
                            // brightness, BaseColor to the base, and BaseColorOn 16, 11 and 6
                            // higher.
                            foreach (Control c2 in c1.Controls)
                            {
                                if (typeof(TabPanel) == c2.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try { c2.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); }
                                        catch { c2.ForeColor = Color.FromArgb(250, 250, 250); }
                                    }
                                    else
                                    {
                                        try { c2.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); }
                                        catch { c2.ForeColor = Color.FromArgb(10, 10, 10); }
                                    }
                                    ((TabPanel)c2).BaseColor = Color.FromArgb(R, G, B);
                                    ((TabPanel)c2).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    // Ribbon buttons inside each panel take the base as their info
                                    // colour and follow the same light-or-dark text rule.
                                    foreach (Control c3 in c2.Controls)
                                    {
                                        if (typeof(RibbonButton) == c3.GetType())
                                        {
                                            ((RibbonButton)c3).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonButton button = (RibbonButton)c3;
                                            // Brightness is checked again per button with the same
                                            // 0.5 threshold, so every button on a page ends up
                                            // with the same text colour as its panel.
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try { button.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); }
                                                catch { button.ForeColor = Color.FromArgb(250, 250, 250); }
                                            }
                                            else
                                            {
                                                try { button.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); }
                                                catch { button.ForeColor = Color.FromArgb(10, 10, 10); }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Layout resumes without an immediate pass; the new colours are painted on the next
            // redraw.
            ResumeLayout(false);
        }
        #endregion
    }
}
