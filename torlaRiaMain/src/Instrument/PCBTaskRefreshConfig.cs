using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition;
using Selbera.Comm.Devices.PCB.Task.Types;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// The filter the PCB console reads its results by (ResultConditions): the instrument categories checked,
    /// the latest N results, and the execution dates (from the start day to the end day, both whole).
    /// Laid out like TaskRefreshConfig.
    /// </summary>
    public partial class PCBTaskRefreshConfig : Form
    {
        public DIResultSearchCandition ResultConditions { get; private set; }

        /// <summary>
        /// The category numbers behind the list's items, in the same order.
        /// </summary>
        private readonly List<int> categoryValues = new List<int>();

        public PCBTaskRefreshConfig()
        {
            InitializeComponent();
            foreach (Enum category in Categories())
            {
                string name = category.ToString();
                cklbxType.Items.Add(iResource.GetString(name) ?? name);
                categoryValues.Add(Convert.ToInt32(category));
            }
            btnReset_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// The categories the list offers (the family's instrument kinds, as the console names them).
        /// </summary>
        protected virtual IEnumerable<Enum> Categories()
        {
            return new Enum[] { InstrumentCategory.RTD, InstrumentCategory.TC, InstrumentCategory.Thermistor, InstrumentCategory.Transmitter,
                InstrumentCategory.Switch, InstrumentCategory.LiquidInGlassThermometer, InstrumentCategory.TemperatureController,
                InstrumentCategory.BimetallicThermometer, InstrumentCategory.FilledSystemThermometer, InstrumentCategory.ThermometersForTransformerWindings,
                InstrumentCategory.SurfaceThermometer, InstrumentCategory.DigitalThermometer, InstrumentCategory.DoubleContactSwitch,
                InstrumentCategory.RTDDialGaugeThermometer };
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DIResultSearchCandition conditions = new DIResultSearchCandition();
            for (int i = 0; i < cklbxType.Items.Count; i++)
            {
                if (cklbxType.GetItemChecked(i))
                {
                    conditions.DeviceCategory.Add(categoryValues[i]);
                }
            }
            if (cbLatest.Checked)
            {
                conditions.LatestCount = (int)nudLastest.Value;
            }
            if (cbExecuteTime.Checked)
            {
                // The start is exclusive and the end inclusive: the day before the start day up to the end of the end day.
                conditions.ExecutedStartTime = dtpStart.Value.Date.AddTicks(-1);
                conditions.ExecutedEndTime = dtpEnd.Value.Date.AddDays(1).AddTicks(-1);
            }
            ResultConditions = conditions;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            cbLatest.Checked = false;
            cbExecuteTime.Checked = false;
            nudLastest.Value = 10;
            dtpStart.Value = dtpEnd.Value = DateTime.Today;
            cbCheckAll.Checked = true;
            cbCheckAll_CheckedChanged(this, EventArgs.Empty);
        }

        private void cbLatest_CheckedChanged(object sender, EventArgs e)
        {
            nudLastest.Enabled = cbLatest.Checked;
        }

        private void cbExecuteTime_CheckedChanged(object sender, EventArgs e)
        {
            dtpStart.Enabled = dtpEnd.Enabled = cbExecuteTime.Checked;
        }

        private void cbCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < cklbxType.Items.Count; i++)
            {
                cklbxType.SetItemChecked(i, cbCheckAll.Checked);
            }
        }

        private void cbInvert_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < cklbxType.Items.Count; i++)
            {
                cklbxType.SetItemChecked(i, !cklbxType.GetItemChecked(i));
            }
        }

        /// <summary>
        /// OK stays enabled while at least one category will be checked after this change.
        /// </summary>
        private void cklbxType_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            bool any = e.NewValue == CheckState.Checked;
            for (int i = 0; i < cklbxType.Items.Count && !any; i++)
            {
                any = i != e.Index && cklbxType.GetItemChecked(i);
            }
            btnOK.Enabled = any;
        }
    }
}
