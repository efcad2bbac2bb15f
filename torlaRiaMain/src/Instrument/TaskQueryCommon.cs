/*
 * A Windows Forms dialog that collects task query conditions: instrument categories from a checked
 * list, optional creation and update date ranges, and an optional "most recent N" count. The
 * constructor takes a map from display name to category number, lists its keys all checked, and
 * creates ConditionList and SearchTypes. On OK, btnOK_Click checks the ranges, rebuilds both
 * collections with keys 0 to 3 and sets DialogResult.OK, after which callers read ConditionList.
 * The select-all, invert and per-item handlers detach each other's events while changing checks in
 * code, so the select-all box stays in step with the list without recursion.
 */
using Selbera.Comm.Devices.DPC2;
using InstrumentCategory = Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using torlaRia.Main.Resource;
namespace torlaRia.Main.Instrument
{
    public class TaskQueryCommon : Form
    {
        /// <summary>
        /// 获取查询条件，字典类型
        /// </summary>
        /// <value>The condition list contains the query condition： 键值为0表示仪器类型，键码为1表示创建时间范围，键值为2表示更新时间范围，键值为3表示最近前若干条。</value>
        public Dictionary<int, string> ConditionList { get; set; }

        /// <summary>
        /// 获取仪器类型
        /// </summary>
        /// <value>The search types.</value>
        public List<string> SearchTypes { get; set; }

        /// <summary>
        /// Maps each name shown in clbInstrumentList to a number; btnOK_Click parses that number's
        /// text as an InstrumentCategory and stores its integer value as text.
        /// </summary>
        public Dictionary<string, int> InstrumentCategroy { get; set; }

        public TaskQueryCommon(Dictionary<string, int> instrumentCategory)
        {
            InstrumentCategroy = instrumentCategory;
            // Order matters: InstrumentCategroy must be set and the controls created before
            // initialControls reads the keys and fills the list.
            InitializeComponent();
            initialControls();
        }

        #region 事件集合
        /// <summary>
        /// 创建时间范围复选框改变事件，禁用或启用dateTimePicker控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbCreateTime_CheckedChanged(object sender, EventArgs e)
        {
            dtpCreateStart.Enabled = dtpCreateEnd.Enabled = cbCreateDate.Checked;
        }

        /// <summary>
        /// 更新时间范围复选框改变事件，禁用或启用dateTimePicker控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbUpdateDate_CheckedChanged(object sender, EventArgs e)
        {
            dtpUpdateStart.Enabled = dtpUpdateEnd.Enabled = cbUpdateDate.Checked;
        }

        private void ChkResultLatest_CheckedChanged(object sender, EventArgs e)
        {
            nudRecentTask.Enabled = cbLatest.Checked;
        }

        private void cbCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Each SetItemChecked raises ItemCheck, whose handler calls IsCheckedAll; that
            // detaches this handler before touching cbCheckAll, so this loop does not re-enter.
            bool isCheck = cbCheckAll.Checked;
            for (int i = 0; i < clbInstrumentList.Items.Count; i++)
            {
                clbInstrumentList.SetItemChecked(i, isCheck);
            }
        }

        private void cbCheckInverse_CheckedChanged(object sender, EventArgs e)
        {
            //执行反选后判断有没有全选
            clbInstrumentList.ItemCheck -= cklbxType_ItemCheck;
            // ItemCheck is detached for this loop so cklbxType_ItemCheck cannot clear the invert
            // box part way through; IsCheckedAll(-1, ...) then reads every item as it stands,
            // since -1 matches no index.
            for (int i = 0; i < clbInstrumentList.Items.Count; i++)
            {
                clbInstrumentList.SetItemChecked(i, !clbInstrumentList.GetItemChecked(i));
            }
            clbInstrumentList.ItemCheck += cklbxType_ItemCheck;
            IsCheckedAll(-1, CheckState.Checked);
        }

        /// <summary>
        /// For manual item changes the invert box is cleared with its handler detached, as that
        /// handler would otherwise invert every item again. e.NewValue is passed on because
        /// ItemCheck fires before GetItemChecked reflects the change.
        /// </summary>
        private void cklbxType_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (cbCheckInverse.Checked)
            {
                cbCheckInverse.CheckedChanged -= cbCheckInverse_CheckedChanged;
                cbCheckInverse.Checked = false;
                cbCheckInverse.CheckedChanged += cbCheckInverse_CheckedChanged;
            }
            IsCheckedAll(e.Index, e.NewValue);
        }

        /// <summary>
        /// 重置按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReset_Click(object sender, EventArgs e)
        {

            // Unchecking these raises their CheckedChanged handlers, which disable the matching
            // pickers and the count box.
            cbCreateDate.Checked = false;
            cbUpdateDate.Checked = false;
            cbLatest.Checked = false;
            // Resets the count to the minimum of 1, not the default of 5 that initialControls
            // sets.
            nudRecentTask.Value = 1;
            for (int i = 0; i < clbInstrumentList.Items.Count; i++)
            {
                clbInstrumentList.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// 确定按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Both collections are rebuilt on each OK; if a check below returns early they stay
            // partly filled and the dialog stays open.
            ConditionList.Clear();
            SearchTypes.Clear();
            //创建时间
            if (cbCreateDate.Checked)
            {
                // Compares the full values including time of day; only a start later than the end
                // is rejected, and equal values pass.
                if (DateTime.Compare(dtpCreateStart.Value, dtpCreateEnd.Value) > 0)
                {
                    MessageBox.Show(iResource.GetString("QueryTimeError"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Key 1 holds "start 00:00:00,end 23:59:59" with each date in yyyy/MM/dd, so the
                // range covers whole days; "/" in a .NET custom format is the current culture's
                // date separator.
                ConditionList.Add(1, string.Format("{0},{1}", string.Format("{0} 00:00:00", dtpCreateStart.Value.ToString("yyyy/MM/dd")), string.Format("{0} 23:59:59", dtpCreateEnd.Value.ToString("yyyy/MM/dd"))));
            }
            //更新时间
            if (cbUpdateDate.Checked)
            {
                if (DateTime.Compare(dtpUpdateStart.Value, dtpUpdateEnd.Value) > 0)
                {
                    MessageBox.Show(iResource.GetString("QueryTimeError"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                ConditionList.Add(2, string.Format("{0},{1}", string.Format("{0} 00:00:00", dtpUpdateStart.Value.ToString("yyyy/MM/dd")), string.Format("{0} 23:59:59", dtpUpdateEnd.Value.ToString("yyyy/MM/dd"))));
            }
            //最近前若干条
            if (cbLatest.Checked)
            {
                // Key 3 holds the count as text, e.g. "5".
                ConditionList.Add(3, nudRecentTask.Value.ToString());
            }
            //仪器类型
            for (int i = 0; i < clbInstrumentList.Items.Count; i++)
            {
                string instrumentKey = clbInstrumentList.Items[i].ToString();
                // Runs for every item, checked or not; the items come from the same keys, so the
                // lookup finds a match, and a missing key would give the int default 0.
                string categoryValue = InstrumentCategroy.Where(t => t.Key == instrumentKey).FirstOrDefault().Value.ToString();
                if (clbInstrumentList.GetItemChecked(i))
                {
                    SearchTypes.Add(((int)Enum.Parse(typeof(InstrumentCategory), categoryValue)).ToString());
                }
            }

            // At least one category is required; key 0 is added last as a comma-joined list, e.g.
            // "1,3".
            if (SearchTypes.Count == 0)
            {
                MessageBox.Show(iResource.GetString("ChooseOneUUTTypeAtLeast"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            else
                ConditionList.Add(0, string.Join(",", SearchTypes));

            Close();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 取消按钮事件，关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region 辅助方法
        /// <summary>
        /// 初始化窗口控件
        /// </summary>
        public void initialControls()
        {
            // Both ranges default to one month before the current UTC time up to that time.
            DateTime time = DateTime.UtcNow;
            //默认情况下创建日期范围
            dtpCreateStart.Value = time.AddMonths(-1);
            dtpCreateEnd.Value = time;
            //默认情况下更新日期范围
            dtpUpdateStart.Value = time.AddMonths(-1);
            dtpUpdateEnd.Value = time;
            //默认情况下最近的若干条
            nudRecentTask.Value = 5;

            //初始化仪器类型,默认全部选择
            foreach (var instrumentType in InstrumentCategroy.Keys)
            {
                clbInstrumentList.Items.Add(instrumentType);
            }
            //设置默认为全选
            for (int i = 0; i < clbInstrumentList.Items.Count; i++)
            {
                // Each call raises ItemCheck; IsCheckedAll sees unchecked items after index i
                // until the last one, so cbCheckAll becomes checked only when the final item is
                // checked.
                clbInstrumentList.SetItemChecked(i, true);
            }

            //创建查询条件字段
            ConditionList = new Dictionary<int, string>();
            //创建仪器类型集合
            SearchTypes = new List<string>();
        }

        /// <summary>
        /// 仪器类型复选框是否全选
        /// </summary>
        private void IsCheckedAll(int index, CheckState value)
        {
            // index and value describe the item about to change, since its stored state is not yet
            // updated; other items are read from the list. Example: three items all checked and
            // the user unchecks item 1, so index 1 with Unchecked yields false and cbCheckAll is
            // cleared. An empty list yields true.
            bool _isCheckedAll = true;
            for (int i = 0; i < clbInstrumentList.Items.Count; i++)
            {
                if (i == index)
                {
                    if (value == CheckState.Unchecked)
                    {
                        _isCheckedAll = false;
                        break;
                    }
                }
                else
                {
                    if (!clbInstrumentList.GetItemChecked(i))
                    {
                        _isCheckedAll = false;
                        break;
                    }
                }
            }
            // Detached so setting cbCheckAll here does not push its state onto every item.
            cbCheckAll.CheckedChanged -= cbCheckAll_CheckedChanged;
            if (_isCheckedAll && !cbCheckAll.Checked)
            {
                cbCheckAll.Checked = true;
            }
            else if (!_isCheckedAll && cbCheckAll.Checked)
            {
                cbCheckAll.Checked = false;
            }
            cbCheckAll.CheckedChanged += cbCheckAll_CheckedChanged;
        }
        #endregion

        #region Windows 窗体设计器生成的代码

        private IContainer components = null;

        private GroupBox grpQuery;
        private Panel pnlButton;
        private Button btnOK;
        private Button btnCancel;
        private Panel pnlResultQuery;
        private CheckBox cbCheckAll;
        private Panel panel1;
        private CheckedListBox clbInstrumentList;
        private NumericUpDown nudRecentTask;
        private CheckBox cbLatest;
        private CheckBox cbUpdateDate;
        private DateTimePicker dtpUpdateStart;
        private DateTimePicker dtpUpdateEnd;
        private Label label16;
        private Label label17;
        private CheckBox cbCheckInverse;
        private Button btnReset;
        private CheckBox cbCreateDate;
        private DateTimePicker dtpCreateEnd;
        private DateTimePicker dtpCreateStart;
        private Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout, applies localized resources to each control and wires the event
        /// handlers; the count box is limited to 1 to 1000 with 5 as its start value.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TaskQueryCommon));
            this.grpQuery = new GroupBox();
            this.pnlButton = new Panel();
            this.btnReset = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pnlResultQuery = new Panel();
            this.label1 = new Label();
            this.cbCreateDate = new CheckBox();
            this.dtpCreateEnd = new DateTimePicker();
            this.dtpCreateStart = new DateTimePicker();
            this.cbCheckInverse = new CheckBox();
            this.cbCheckAll = new CheckBox();
            this.panel1 = new Panel();
            this.clbInstrumentList = new CheckedListBox();
            this.nudRecentTask = new NumericUpDown();
            this.cbLatest = new CheckBox();
            this.cbUpdateDate = new CheckBox();
            this.dtpUpdateStart = new DateTimePicker();
            this.dtpUpdateEnd = new DateTimePicker();
            this.label16 = new Label();
            this.label17 = new Label();
            this.grpQuery.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.pnlResultQuery.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.nudRecentTask)).BeginInit();
            this.SuspendLayout();
            // 
            // grpQuery
            // 
            resources.ApplyResources(this.grpQuery, "grpQuery");
            this.grpQuery.BackColor = Color.FromArgb(215, 227, 242);
            this.grpQuery.Controls.Add(this.pnlButton);
            this.grpQuery.Controls.Add(this.pnlResultQuery);
            this.grpQuery.ForeColor = Color.Black;
            this.grpQuery.Name = "grpQuery";
            this.grpQuery.TabStop = false;
            // 
            // pnlButton
            // 
            resources.ApplyResources(this.pnlButton, "pnlButton");
            this.pnlButton.Controls.Add(this.btnReset);
            this.pnlButton.Controls.Add(this.btnOK);
            this.pnlButton.Controls.Add(this.btnCancel);
            this.pnlButton.Name = "pnlButton";
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.BackColor = SystemColors.Control;
            this.btnReset.Name = "btnReset";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // pnlResultQuery
            // 
            resources.ApplyResources(this.pnlResultQuery, "pnlResultQuery");
            this.pnlResultQuery.BackColor = Color.FromArgb(215, 227, 242);
            this.pnlResultQuery.Controls.Add(this.label1);
            this.pnlResultQuery.Controls.Add(this.cbCreateDate);
            this.pnlResultQuery.Controls.Add(this.dtpCreateEnd);
            this.pnlResultQuery.Controls.Add(this.dtpCreateStart);
            this.pnlResultQuery.Controls.Add(this.cbCheckInverse);
            this.pnlResultQuery.Controls.Add(this.cbCheckAll);
            this.pnlResultQuery.Controls.Add(this.panel1);
            this.pnlResultQuery.Controls.Add(this.nudRecentTask);
            this.pnlResultQuery.Controls.Add(this.cbLatest);
            this.pnlResultQuery.Controls.Add(this.cbUpdateDate);
            this.pnlResultQuery.Controls.Add(this.dtpUpdateStart);
            this.pnlResultQuery.Controls.Add(this.dtpUpdateEnd);
            this.pnlResultQuery.Controls.Add(this.label16);
            this.pnlResultQuery.Controls.Add(this.label17);
            this.pnlResultQuery.Name = "pnlResultQuery";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbCreateDate
            // 
            resources.ApplyResources(this.cbCreateDate, "cbCreateDate");
            this.cbCreateDate.Name = "cbCreateDate";
            this.cbCreateDate.UseVisualStyleBackColor = true;
            this.cbCreateDate.CheckedChanged += new EventHandler(this.cbCreateTime_CheckedChanged);
            // 
            // dtpCreateEnd
            // 
            resources.ApplyResources(this.dtpCreateEnd, "dtpCreateEnd");
            this.dtpCreateEnd.Name = "dtpCreateEnd";
            // 
            // dtpCreateStart
            // 
            resources.ApplyResources(this.dtpCreateStart, "dtpCreateStart");
            this.dtpCreateStart.Name = "dtpCreateStart";
            // 
            // cbCheckInverse
            // 
            resources.ApplyResources(this.cbCheckInverse, "cbCheckInverse");
            this.cbCheckInverse.Name = "cbCheckInverse";
            this.cbCheckInverse.UseVisualStyleBackColor = true;
            this.cbCheckInverse.CheckedChanged += new EventHandler(this.cbCheckInverse_CheckedChanged);
            // 
            // cbCheckAll
            // 
            resources.ApplyResources(this.cbCheckAll, "cbCheckAll");
            this.cbCheckAll.Name = "cbCheckAll";
            this.cbCheckAll.UseVisualStyleBackColor = true;
            this.cbCheckAll.CheckedChanged += new EventHandler(this.cbCheckAll_CheckedChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.clbInstrumentList);
            this.panel1.Name = "panel1";
            // 
            // clbInstrumentList
            // 
            resources.ApplyResources(this.clbInstrumentList, "clbInstrumentList");
            this.clbInstrumentList.CheckOnClick = true;
            this.clbInstrumentList.FormattingEnabled = true;
            this.clbInstrumentList.Name = "clbInstrumentList";
            this.clbInstrumentList.ItemCheck += new ItemCheckEventHandler(this.cklbxType_ItemCheck);
            // 
            // nudRecentTask
            // 
            resources.ApplyResources(this.nudRecentTask, "nudRecentTask");
            this.nudRecentTask.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudRecentTask.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudRecentTask.Name = "nudRecentTask";
            this.nudRecentTask.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // cbLatest
            // 
            resources.ApplyResources(this.cbLatest, "cbLatest");
            this.cbLatest.Name = "cbLatest";
            this.cbLatest.UseVisualStyleBackColor = true;
            this.cbLatest.CheckedChanged += new EventHandler(this.ChkResultLatest_CheckedChanged);
            // 
            // cbUpdateDate
            // 
            resources.ApplyResources(this.cbUpdateDate, "cbUpdateDate");
            this.cbUpdateDate.Name = "cbUpdateDate";
            this.cbUpdateDate.UseVisualStyleBackColor = true;
            this.cbUpdateDate.CheckedChanged += new EventHandler(this.cbUpdateDate_CheckedChanged);
            // 
            // dtpUpdateStart
            // 
            resources.ApplyResources(this.dtpUpdateStart, "dtpUpdateStart");
            this.dtpUpdateStart.Name = "dtpUpdateStart";
            // 
            // dtpUpdateEnd
            // 
            resources.ApplyResources(this.dtpUpdateEnd, "dtpUpdateEnd");
            this.dtpUpdateEnd.Name = "dtpUpdateEnd";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // TaskQueryCommon
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grpQuery);
            this.MaximizeBox = false;
            this.Name = "TaskQueryCommon";
            this.ShowIcon = false;
            this.grpQuery.ResumeLayout(false);
            this.pnlButton.ResumeLayout(false);
            this.pnlResultQuery.ResumeLayout(false);
            this.pnlResultQuery.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.nudRecentTask)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
