/*
 * Collects the refresh filter for APC2 task results through a dialog: the checked instrument types
 * go into SearchTypes, and each checked condition goes into ConditionList under the key UpDateTime
 * (0) or LastCount (1). Both lists are cleared and refilled only when OK is clicked, so callers
 * should read them after the dialog returns OK. The date pickers and the count box follow their
 * check boxes' enabled state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// 811A (APC2) 任务刷新条件：按仪表类型筛选，可限定结果的执行时间范围和最近的结果数。
    /// apcaInstrument 在取回全部结果后按这些条件过滤。
    /// </summary>
    public partial class APCATaskRefreshConfig : Form
    {
        /// <summary>
        /// 条件键：执行时间范围，值为 "起始日期,结束日期"
        /// </summary>
        public int UpDateTime { get { return 0; } }

        /// <summary>
        /// 条件键：保留的最近结果数
        /// </summary>
        public int LastCount { get { return 1; } }

        /// <summary>
        /// 勾选的条件；未勾选的条件不在其中
        /// </summary>
        public Dictionary<int, string> ConditionList { get; private set; }

        /// <summary>
        /// 勾选的仪表类型（InstrumentCategory 的名称）
        /// </summary>
        public List<string> SearchTypes { get; private set; }

        public APCATaskRefreshConfig()
        {
            InitializeComponent();
            ConditionList = new Dictionary<int, string>();
            SearchTypes = new List<string>();
            foreach (InstrumentCategory category in Enum.GetValues(typeof(InstrumentCategory)))
            {
                // Lists only categories strictly above Unkown up to PressureTransducer, all
                // checked by default; this relies on the enum's numeric order.
                if (category > InstrumentCategory.Unkown && category <= InstrumentCategory.PressureTransducer)
                {
                    cklbxType.Items.Add(category.ToString(), true);
                }
            }
            // Default range runs from one month ago to today.
            dtpStartUp.Value = DateTime.Today.AddMonths(-1);
            dtpEndUp.Value = DateTime.Today;
        }

        private void cbUpdateTime_CheckedChanged(object sender, EventArgs e)
        {
            dtpStartUp.Enabled = dtpEndUp.Enabled = cbUpdateTime.Checked;
        }

        private void cbLatest_CheckedChanged(object sender, EventArgs e)
        {
            nudLastest.Enabled = cbLatest.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SearchTypes.Clear();
            foreach (object item in cklbxType.CheckedItems)
            {
                SearchTypes.Add(item.ToString());
            }
            // Clearing first keeps an earlier OK's conditions from carrying over when the same
            // instance is shown again.
            ConditionList.Clear();
            // The start is cut to midnight and the end becomes the chosen day at 23:59:59, so a
            // one-day range covers the whole day.
            if (cbUpdateTime.Checked)
            {
                // The end of the range is the end of the chosen day.
                ConditionList.Add(UpDateTime, dtpStartUp.Value.Date.ToString("yyyy/MM/dd HH:mm:ss") + "," + dtpEndUp.Value.Date.AddDays(1).AddSeconds(-1).ToString("yyyy/MM/dd HH:mm:ss"));
            }
            if (cbLatest.Checked)
            {
                // The count is truncated to an integer and stored as text, so a value of 10 is
                // saved as "10".
                ConditionList.Add(LastCount, ((int)nudLastest.Value).ToString());
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
