/*
 * Runs a pressure calibration session on an iDPG instrument from a form. The constructor shows the
 * instrument's range and unit and preloads the standard values for the Z, M and F points. Start
 * begins the session on the device and turns on a one-second poll that shows the live reading.
 * Each Record button sends one standard value and, on success, copies the reading last shown into
 * that point's row. Save or Cancel ends the session, and closing the form during a session cancels
 * it.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using torlaRia.Tools;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument
{
    public partial class CalibrationSettings : Form
    {
        iDPG dpg = null;

        #region Method
        public CalibrationSettings()
        {
            InitializeComponent();
        }

        public CalibrationSettings(iDPG instrument)
        {
            InitializeComponent();

            txtRange.Text = string.Format("({0} to {1}){2}", 
                instrument.LRV, instrument.URV, 
                UnitCollection.Items[instrument.UnitCollectionIndex].Name);
            this.lblUnit.Text = UnitCollection.Items[instrument.UnitCollectionIndex].Name;

            this.txtStandardZ.Text = instrument.LRV.ToString();
            this.txtStandardM.Text = "0";
            // The M row shows only for a negative LRV. For a range of -100 to 100, Z is -100, M is
            // 0 and F is 100. For 0 to 100, the 0 point equals Z and the row is hidden.
            this.txtStandardM.Visible = this.btnRecordM.Visible = this.txtMeasureM.Visible = instrument.LRV < 0;
            this.txtStandardF.Text = instrument.URV.ToString();

            dpg = instrument;
        }
        #endregion

        #region Implement

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Disabled Start and Reset buttons mark an active session, and FormClosing relies on
            // this.
            this.btnStart.Enabled = this.btnResetCalibration.Enabled = false;
            gbCalibratioin.Enabled = true;

            dpg.CalibratioinStart();
            // The designer sets the interval to 1000 ms, so the reading refreshes once a second.
            this.timerRefresh.Enabled = true;
        }

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            PressureStruct ps = dpg.GetPressureData();
            int idx = UnitCollection.GetUnitIndex(ps.PressureUnit);
            // If the device reports a unit other than the instrument's configured one, the device
            // is switched back and nothing is shown this tick. The value appears on a later tick
            // once the units match.
            if (idx != dpg.UnitCollectionIndex)
            {
                dpg.SetCurrentUnit(UnitCollection.Items[dpg.UnitCollectionIndex].Name);
            }
            else
                this.txtMeasure.Text = dpg.GetPressureData().PressureValue.ToString();
        }

        private void btnSaveCalibration_Click(object sender, EventArgs e)
        {
            // Stopping the poll first keeps ticks from reading the device while the session ends.
            this.timerRefresh.Enabled = false;

            bool ret = dpg.CalibrationEnd(true);
            if (ret)
                MessageBox.Show(iResource.GetString("Message_Successful"),
                    iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                MessageBox.Show(iResource.GetString("Message_Failed"),
                    iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // Controls return to the idle state whether or not the save succeeded.
            btnStart.Enabled = btnResetCalibration.Enabled = true;
            gbCalibratioin.Enabled = false;
        }

        private void btnCancelCalibration_Click(object sender, EventArgs e)
        {
            this.timerRefresh.Enabled = false;
            // The result is ignored, and the controls are restored either way.
            dpg.CalibrationEnd(false);

            btnStart.Enabled = btnResetCalibration.Enabled = true;
            gbCalibratioin.Enabled = false;
        }

        private void btnResetCalibration_Click(object sender, EventArgs e)
        {
            bool ret = dpg.CalibrationReset();
            if (ret)
                MessageBox.Show(iResource.GetString("Message_Successful"),
                    iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                MessageBox.Show(iResource.GetString("Message_Failed"), 
                    iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btnRecordZ_Click(object sender, EventArgs e)
        {
            // The timer is paused so no tick rewrites txtMeasure during the call. On success, the
            // text copied is the reading from the last tick, not a new read.
            this.timerRefresh.Enabled = false;

            float f = float.Parse(txtStandardZ.Text);
            bool ret = dpg.CalibrationSetValue(CalibrationPointMode.Z, f);
            if (ret)
                this.txtMeasureZ.Text = this.txtMeasure.Text;

            timerRefresh.Enabled = true;
        }

        private void btnRecordM_Click(object sender, EventArgs e)
        {
            this.timerRefresh.Enabled = false;

            float f = float.Parse(txtStandardM.Text);
            // Same steps as Z, for the middle point.
            bool ret = dpg.CalibrationSetValue(CalibrationPointMode.M, f);
            if (ret)
                this.txtMeasureM.Text = this.txtMeasure.Text;

            timerRefresh.Enabled = true;
        }

        private void btnRecordF_Click(object sender, EventArgs e)
        {
            this.timerRefresh.Enabled = false;

            float f = float.Parse(txtStandardF.Text);
            // Same steps as Z, for the full-scale point.
            bool ret = dpg.CalibrationSetValue(CalibrationPointMode.F, f);
            if (ret)
                this.txtMeasureF.Text = this.txtMeasure.Text;

            timerRefresh.Enabled = true;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void CalibrationSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            timerRefresh.Enabled = false;
            // This covers both the Exit button and closing the window. A disabled Start means a
            // session is open, so it is ended without saving.
            if (!btnStart.Enabled)
            {

                btnCancelCalibration_Click(this, new EventArgs());

            }
        }

        #endregion
    }
}
