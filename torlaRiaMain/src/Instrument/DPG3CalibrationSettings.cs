/*
 * Runs a calibration session for an iDPG3 instrument with points Z, M and F. The constructor fills
 * the standard values from the instrument's range. Start puts the device into calibration mode and
 * turns on a 1000 ms timer that polls the primary pressure into txtMeasure. Each Record button
 * sends one standard value to the device and copies the reading last shown beside it. Save or
 * Cancel ends the session. A disabled Start button marks a session that is still open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Selbera.Comm.Devices.DPG2;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument
{
    public partial class DPG3CalibrationSettings : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set only by the constructor that takes an instrument, and every handler except Exit
        /// calls through it.
        /// </summary>
        private iDPG3 dpg = null;

        public DPG3CalibrationSettings()
        {
            InitializeComponent();
        }

        public DPG3CalibrationSettings(iDPG3 instrument)
        {
            InitializeComponent();
            // With LRV -100, URV 100 and a unit named kPa, this shows "(-100 to 100)kPa".
            txtRange.Text = String.Format("({0} to {1}){2}", instrument.LRV, instrument.URV, UnitCollection.Items[instrument.UnitIndex].Name);
            lblUnit.Text = UnitCollection.Items[instrument.UnitIndex].Name;
            txtStandardZ.Text = instrument.LRV.ToString();
            txtStandardM.Text = "0";
            // The M point, with standard 0, is offered only when the range starts below zero: LRV
            // -100 shows it, while LRV 0 hides it.
            if (instrument.LRV < 0)
            {
                txtStandardM.Visible = txtMeasureM.Visible = btnRecordM.Visible = true;
            }
            else
            {
                txtStandardM.Visible = txtMeasureM.Visible = btnRecordM.Visible = false;
            }
            txtStandardF.Text = instrument.URV.ToString();
            dpg = instrument;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Start stays disabled until Save or Cancel runs, and FormClosing reads that state to
            // tell whether a session is still open.
            btnStart.Enabled = btnResetCalibration.Enabled = false;
            gbCalibratioin.Enabled = true;
            dpg.CalibratioinStart();

            timerRefresh.Enabled = true;
        }

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            Selbera.Comm.Devices.DPG2.PressureStruct ps = dpg.GetPressureStruct(PressureStructType.PrimaryPressure);

            int unitIndex = UnitCollection.GetUnitIndex(ps.Pressure.Unit.Symbol);

            // If the device reports a unit other than the configured one, it is told to switch
            // back and this tick shows nothing, so the reading appears on a later tick once the
            // units match.
            if (unitIndex != dpg.UnitIndex)
            {
                dpg.SetCurrentUnit(UnitCollection.Items[dpg.UnitIndex].Name);
            }
            else
                txtMeasure.Text = String.Format("{0} {1}", ps.Pressure.Value, ps.Pressure.Unit.Symbol);
        }

        private void btnSaveCalibration_Click(object sender, EventArgs e)
        {
            timerRefresh.Enabled = false;
            // Passing true asks the device to keep the recorded points, and the controls return to
            // idle whether or not that succeeds.
            if (dpg.CalibrationEnd(true))
            {
                MessageBox.Show(iResource.GetString("Message_Successful"),iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            btnStart.Enabled = btnResetCalibration.Enabled = true;
            gbCalibratioin.Enabled = false;

        }

        private void btnCancelCalibration_Click(object sender, EventArgs e)
        {
            timerRefresh.Enabled = false;
            // Passing false discards the session, and its result is not checked.
            dpg.CalibrationEnd(false);
            btnStart.Enabled = btnResetCalibration.Enabled = true;
            gbCalibratioin.Enabled = false;

        }

        private void btnResetCalibration_Click(object sender, EventArgs e)
        {
            // Reset is reachable only between sessions, because Start disables this button until
            // the session ends.
            if (dpg.CalibrationReset())
            {
                MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        private void btnRecordZ_Click(object sender, EventArgs e)
        {
            timerRefresh.Enabled = false;

            // The text comes from the constructor's LRV.ToString(), and float.Parse throws if it
            // is not a number.
            float standardValue = float.Parse(txtStandardZ.Text);

            if (dpg.CalibrationSetValue(CalibrationPointMode.Z, standardValue) == true)
            {
                // The measured column gets the last reading the timer displayed, not a fresh one,
                // and only when the device accepts the point.
                txtMeasureZ.Text = txtMeasure.Text;
            }

            timerRefresh.Enabled = true;
        }

        private void btnRecordM_Click(object sender, EventArgs e)
        {
            timerRefresh.Enabled = false;

            float standardValue = float.Parse(txtStandardM.Text);

            if (dpg.CalibrationSetValue(CalibrationPointMode.M, standardValue) == true)
            {
                txtMeasureM.Text = txtMeasure.Text;
            }

            timerRefresh.Enabled = true;
        }

        private void btnRecordF_Click(object sender, EventArgs e)
        {
            timerRefresh.Enabled = false;

            float standardValue = float.Parse(txtStandardF.Text);

            if (dpg.CalibrationSetValue(CalibrationPointMode.F, standardValue) == true)
            {
                txtMeasureF.Text = txtMeasure.Text;
            }

            timerRefresh.Enabled = true;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void CalibrationSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            timerRefresh.Enabled = false;
            // Closing during an open session cancels it, so the device does not stay in
            // calibration mode.
            if(!btnStart.Enabled)
            {
                btnCancelCalibration_Click(this, new EventArgs());
            }
        }
    }
}
