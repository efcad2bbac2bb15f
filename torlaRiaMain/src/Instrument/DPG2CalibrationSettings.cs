/*
 * Runs a three-point calibration session on an iDPG2 instrument from a form. The instrument
 * constructor fills the standard values from the instrument's range: Z from the lower range value,
 * M as zero, and F from the upper range value. Start opens the session on the device and begins
 * polling raw pressure once a second. Each Record button sends its standard value for a point and
 * copies the shown reading beside it. Save or Cancel ends the session, and closing the form
 * cancels a session that is still open.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Selbera.Comm.Devices.DPG2;
using torlaRia.Main.Resource;
using Selbera.Domain;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// 描 述:DPG2标定设置
    /// </summary>
    public partial class DPG2CalibrationSettings : Form
    {
        /// <summary>
        /// 当前操作的仪器
        /// </summary>
        private iDPG2 dpg = null;
        public DPG2CalibrationSettings()
        {
            InitializeComponent();
        }
        public DPG2CalibrationSettings(iDPG2 instrument)
        {
            InitializeComponent();

            // Builds the range text with the unit looked up by index: LRV -100, URV 100 and unit
            // name kPa give "(-100 to 100)kPa".
            txtRange.Text = string.Format("({0} to {1}){2}", instrument.LRV, instrument.URV, UnitCollection.Items[instrument.UnitIndex].Name);
            lblUnit.Text = UnitCollection.Items[instrument.UnitIndex].Name;
            //
            txtStandardZ.Text = instrument.LRV.ToString();
            txtStandardM.Text = "0";

            // The M row appears only when the range reaches below zero. LRV -50 shows it, while
            // LRV 0 hides it and leaves only Z and F to record.
            if (instrument.LRV < 0)
            {
                txtStandardM.Visible = btnRecordM.Visible = txtMeasureM.Visible = true;
            }
            else
            {
                txtStandardM.Visible = btnRecordM.Visible = txtMeasureM.Visible = false;
            }

            txtStandardF.Text = instrument.URV.ToString();

            //
            dpg = instrument;
        }
        /// <summary>
        /// 开始标定按钮按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // From here until Save or Cancel, a disabled Start button marks an open session, and
            // FormClosing relies on this.
            btnStart.Enabled = btnResetCalibration.Enabled = false;
            gbCalibratioin.Enabled = true;
            dpg.CalibratioinStart();
            timerRefresh.Enabled = true;
        }
        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            Selbera.Comm.Devices.DPG2.PressureStruct ps = dpg.GetPressureStruct(Selbera.Comm.Devices.DPG2.PressureStructType.Raw);
            int outputUnitIndex = UnitCollection.GetUnitIndex(ps.Pressure.Unit.Symbol);
            // If the device reports a unit other than the instrument's configured unit, this asks
            // the device to switch and skips the display for this tick. A later tick shows the
            // reading once the units agree.
            if (outputUnitIndex != dpg.UnitIndex)
            {
                dpg.SetCurrentUnit(UnitCollection.Items[dpg.UnitIndex].Name);
                return;
            }
            txtMeasure.Text = string.Format("{0} {1}", ps.Pressure.Value, ps.Pressure.Unit.Symbol);
        }
        /// <summary>
        /// 保存结束标定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveCalibration_Click(object sender, EventArgs e)
        {
            // Polling stops before the session ends, and passing true asks the device to keep the
            // recorded points.
            timerRefresh.Enabled = false;
            if (dpg.CalibrationEnd(true))
            {
                MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            //
            btnStart.Enabled = btnResetCalibration.Enabled = true;
            gbCalibratioin.Enabled = false;
        }
        /// <summary>
        /// 取消按钮按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancelCalibration_Click(object sender, EventArgs e)
        {
            timerRefresh.Enabled = false;
            // Passing false ends the session without keeping the points, and the result is
            // ignored.
            dpg.CalibrationEnd(false);
            btnStart.Enabled = btnResetCalibration.Enabled = true;
            gbCalibratioin.Enabled = false;
        }
        /// <summary>
        /// 重置标定值按钮按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnResetCalibration_Click(object sender, EventArgs e)
        {
            // Reset is reachable only while no session is open, because Start disables it.
            if (dpg.CalibrationReset())
            {
                MessageBox.Show(iResource.GetString("Message_Successful"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(iResource.GetString("Message_Failed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// 记录Z按钮按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecordZ_Click(object sender, EventArgs e)
        {
            timerRefresh.Enabled = false;
            // The text was written with ToString in the current culture, and float.Parse reads it
            // back in the same culture.
            float standardValue = float.Parse(txtStandardZ.Text);
            if (dpg.CalibrationSetValue(CalibrationPointMode.Z, standardValue))
            {
                // The measured column copies the last reading shown by the timer, not a new
                // reading, and only when the device accepts the point.
                txtMeasureZ.Text = txtMeasure.Text;
            }
            // Disabling and re-enabling the timer restarts its 1000 ms interval, so the next poll
            // comes a full second after the point is set.
            timerRefresh.Enabled = true;
        }
        /// <summary>
        /// 记录M按钮按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecordM_Click(object sender, EventArgs e)
        {
            timerRefresh.Enabled = false;
            float standardValue = float.Parse(txtStandardM.Text);
            if (dpg.CalibrationSetValue(CalibrationPointMode.M, standardValue))
            {
                txtMeasureM.Text = txtMeasure.Text;
            }
            timerRefresh.Enabled = true;
        }
        /// <summary>
        /// 记录F按钮按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecordF_Click(object sender, EventArgs e)
        {
            timerRefresh.Enabled = false;
            float standardValue = float.Parse(txtStandardF.Text);
            if (dpg.CalibrationSetValue(CalibrationPointMode.F, standardValue))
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
            // A disabled Start button means a session is still open, so it is cancelled before the
            // form closes.
            if (btnStart.Enabled == false)
            {
                btnCancelCalibration_Click(this, new EventArgs());
            }
        }
    }
}
