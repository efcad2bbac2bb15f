/*
 * A modal dialog that collects the conditions for refreshing an instrument task list and remembers
 * them between sessions in the "HPCTask" section of the profile file. On load it restores the last
 * saved choices, or falls back to the reset state with every instrument category checked.
 * Check-box and date-picker handlers keep the form consistent: each optional filter enables its
 * own inputs, each start/end picker pair bounds its partner, and the "check all" and "invert"
 * boxes follow the category list. Clicking OK writes every choice back to the profile, builds
 * InstrumentConditions from the same values and closes the dialog with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using Selbera.Comm.Devices.HPCTask;
using RibbonStyle;
using torlaRia.Main.OSD;
using torlaRia.Main.Resource;
using System.Collections.Generic;

namespace torlaRia.Main.Instrument
{
    public partial class TaskRefreshConfig : Form
    {
        /// <summary>
        /// Holds result conditions for callers; no code in this class assigns it, so it keeps its
        /// default.
        /// </summary>
        public DIQueryResultConditions ResultConditions { get; private set; }
        /// <summary>
        /// Built by btnOK_Click only while the instrument tab is checked; until then it is null.
        /// </summary>
        public DIQueryInstumentConditions InstrumentConditions { get; private set; }
        public QueryType queryBy { get; private set; }
        /// <summary>
        /// Maps each localized category label to its category. The labels are the list items, and
        /// btnOK_Click and TaskRefreshConfig_Load map an item back to its category through this
        /// map, so the display text is the key. The collection initializer adds entries with Add,
        /// so two resources yielding the same text would throw while the form is constructed.
        /// </summary>
        Dictionary<string, InstrumentCategory> instruments = new Dictionary<string, InstrumentCategory>(){
                                {iResource.GetString("Gauges"), InstrumentCategory.Gauge},
                                {iResource.GetString("DigitalGauges"), InstrumentCategory.DigitalGauge},
                                {iResource.GetString("Transmitters"), InstrumentCategory.PressureTransmitter},
                                {iResource.GetString("Switches"), InstrumentCategory.PressureSwitch},
                                {iResource.GetString("IPConverters"), InstrumentCategory.IPConverter},
                                {iResource.GetString("ValveOpeningMeter"), InstrumentCategory.ValveOpening}};

        /// <summary>
        /// Starts with every filter off and every input disabled. OK stays disabled until some
        /// category is checked.
        /// </summary>
        public TaskRefreshConfig()
        {
            InitializeComponent();
            this.tabInstrument.Checked = true;
            btnOK.Enabled = false;
            cbCreateTime.Checked = false;
            cbLatest.Checked = false;
            nudLastest.Enabled = false;
            dtpStartCr.Enabled = false;
            dtpEndCr.Enabled = false;
            dtpEndUp.Enabled = false;
            dtpStartUp.Enabled = false;
            // The designer already wires cklbxType_ItemCheck_1; this second handler only keeps
            // btnOK enabled to match the category list, and TaskRefreshConfig_FormClosing detaches
            // it.
            this.cklbxType.ItemCheck += new ItemCheckEventHandler(cklbxType_ItemCheck);

            foreach (string s in instruments.Keys)
            {
                cklbxType.Items.Add(s);
            }
            // Each call raises ItemCheck, so both handlers run and leave btnOK and cbCheckAll
            // matching the all-unchecked list.
            for (int i = 0; i < cklbxType.Items.Count; i++)
            {
                cklbxType.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// ItemCheck is raised before the item's state changes, so the item being toggled is read
        /// from e.NewValue and skipped in the loop. OK is enabled when at least one item will be
        /// checked: with three items where only the toggled one is checked and turning off,
        /// toSearch ends false.
        /// </summary>
        void cklbxType_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            bool toSearch = false;
            for (int i = 0; i < cklbxType.Items.Count; i++)
            {
                if (i == e.Index) continue;
                toSearch = toSearch || cklbxType.GetItemChecked(i);
            }
            toSearch = toSearch || e.NewValue == CheckState.Checked;
            if (!toSearch)
            {
                btnOK.Enabled = false;
            }
            else
            {
                btnOK.Enabled = true;
            }
        }

        /// <summary>
        /// Saves each choice to the profile and then sets DialogResult, which closes the modal
        /// dialog. When the instrument tab is not checked, nothing is saved and only the dialog
        /// result is set.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.tabInstrument.Checked)
            {
                iProfile.SetValue("HPCTask", "RefreshIsInstrument", "1",  GlobalParameters.ProfileFilePath);
                this.queryBy = QueryType.Instrument;
                List<InstrumentCategory> instrumentCategories = new List<InstrumentCategory>();

                //添加待查询仪表类型
                for (int i = 0; i < cklbxType.Items.Count; i++)
                {
                    if (cklbxType.GetItemChecked(i))
                    {
                        instrumentCategories.Add(instruments[cklbxType.Items[i] as string]);
                    }
                }
                // Builds a comma-joined list of the categories' numeric values: categories worth 2
                // and 5 give "2,5," and the Remove below trims the trailing comma, giving "2,5".
                // TaskRefreshConfig_Load splits this string on commas to read it back.
                string content = null;
                foreach (InstrumentCategory instrumentCategory in instrumentCategories)
                {
                    int n = (int)instrumentCategory;
                    content += n.ToString() + ",";
                }
                content = content.Remove(content.Length - 1);
                iProfile.SetValue("HPCTask", "RefreshType", content,  GlobalParameters.ProfileFilePath);

                // Stays 0 when the "latest" filter is off or its count is 0; a count of 0 is
                // stored as an empty "Latest" entry, so on load the spinner keeps its reset value.
                int latest = 0;
                if (cbLatest.Checked)
                {
                    iProfile.SetValue("HPCTask", "RefreshLatest", "1",  GlobalParameters.ProfileFilePath);
                    if ((int)nudLastest.Value > 0)
                    {
                        latest = (int)nudLastest.Value;
                        iProfile.SetValue("HPCTask", "Latest", latest.ToString(),  GlobalParameters.ProfileFilePath);
                    }
                    else
                    {
                        iProfile.SetValue("HPCTask", "Latest", string.Empty,  GlobalParameters.ProfileFilePath);
                    }
                }
                else
                {
                    iProfile.SetValue("HPCTask", "RefreshLatest", "0",  GlobalParameters.ProfileFilePath);
                }

                // Slots stay null when the filter is off and become string.Empty in the conditions
                // below.
                string[] createTime = new string[2];
                if (cbCreateTime.Checked)
                {

                    iProfile.SetValue("HPCTask", "RefreshCreateTime", "1",  GlobalParameters.ProfileFilePath);
                    createTime[0] = dtpStartCr.Value.ToString("yyyy/MM/dd");
                    // The condition's end string is the day after the picked end date, since 24
                    // hours are added before formatting. The profile stores the picked date
                    // without the added day, so restoring it shows the same end day the user
                    // chose.
                    createTime[1] = dtpEndCr.Value.AddHours(24).ToString("yyyy/MM/dd");
                    iProfile.SetValue("HPCTask", "CreateTime", createTime[0] + "," + dtpEndCr.Value.ToString("yyyy/MM/dd"),  GlobalParameters.ProfileFilePath);
                }
                else
                {
                    iProfile.SetValue("HPCTask", "RefreshCreateTime", "0",  GlobalParameters.ProfileFilePath);
                }

                string[] updateTime = new string[2];
                if (cbUpdateTime.Checked)
                {
                    iProfile.SetValue("HPCTask", "RefreshUpdateTime", "1",  GlobalParameters.ProfileFilePath);
                    updateTime[0] = dtpStartUp.Value.ToString("yyyy/MM/dd");
                    updateTime[1] = dtpEndUp.Value.AddHours(24).ToString("yyyy/MM/dd");
                    iProfile.SetValue("HPCTask", "UpdateTime", updateTime[0] + "," + dtpEndUp.Value.ToString("yyyy/MM/dd"),  GlobalParameters.ProfileFilePath);
                }
                else
                {
                    iProfile.SetValue("HPCTask", "RefreshUpdateTime", "0",  GlobalParameters.ProfileFilePath);
                }
                // Its arguments are the checked categories, the create-time start and end, the
                // update-time start and end, and the latest count.
                InstrumentConditions = new DIQueryInstumentConditions(instrumentCategories, createTime[0] == null ? string.Empty : createTime[0], createTime[1] == null ? string.Empty : createTime[1], updateTime[0] == null ? string.Empty : updateTime[0], updateTime[1] == null ? string.Empty : updateTime[1], latest);
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Restores the last session's choices when RefreshIsInstrument was saved as "1". Any other
        /// value, including a missing entry (type stays -1), runs btnReset_Click instead.
        /// </summary>
        private void TaskRefreshConfig_Load(object sender, EventArgs e)
        {
            #region 上一次的历史选项
            int type = -1;
            if (!string.IsNullOrEmpty(iProfile.GetValue("HPCTask", "RefreshIsInstrument",  GlobalParameters.ProfileFilePath)))
            {
                type = Convert.ToInt32(iProfile.GetValue("HPCTask", "RefreshIsInstrument",  GlobalParameters.ProfileFilePath));
            }
            switch (type)
            {
                /*
                 * 上一次的查询从仪表角度而来，恢复状态
                 */
                case 1:
                    {
                        tabInstrument.CheckState = CheckState.Checked;
                        tabPageSwitcher1.SelectedTabStripPage = tabStripPage1;
                        tabInstrument.Checked = true;

                        string last_type_by_instrument = null;
                        if (!string.IsNullOrEmpty(iProfile.GetValue("HPCTask", "RefreshType",  GlobalParameters.ProfileFilePath)))
                        {
                            last_type_by_instrument = iProfile.GetValue("HPCTask", "RefreshType",  GlobalParameters.ProfileFilePath);
                        }
                        // Reverses the comma join written by btnOK_Click. Each number is cast back
                        // to a category, and each list item whose mapped category is in the list
                        // gets checked.
                        string[] setType = last_type_by_instrument.Split(new char[] { ',' });
                        List<InstrumentCategory> listType = new List<InstrumentCategory>();
                        foreach (string s in setType)
                        {
                            int n = Convert.ToInt32(s);
                            listType.Add((InstrumentCategory)n);
                        }

                        for (int i = 0; i < cklbxType.Items.Count; i++)
                        {
                            if (listType.Contains(instruments[cklbxType.Items[i] as string]))
                            {
                                cklbxType.SetItemChecked(i, true);
                            }
                        }
                        //查询条件勾选
                        if (!string.IsNullOrEmpty(iProfile.GetValue("HPCTask", "RefreshLatest",  GlobalParameters.ProfileFilePath)))
                        {
                            if (iProfile.GetValue("HPCTask", "RefreshLatest",  GlobalParameters.ProfileFilePath) == "1")
                            {
                                // Setting Checked fires cbLatest_CheckedChanged, which enables the
                                // spinner before its value is restored.
                                cbLatest.Checked = true;
                                if (!string.IsNullOrEmpty(iProfile.GetValue("HPCTask", "Latest",  GlobalParameters.ProfileFilePath)))
                                {
                                    nudLastest.Value = Convert.ToInt32(iProfile.GetValue("HPCTask", "Latest",  GlobalParameters.ProfileFilePath));
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(iProfile.GetValue("HPCTask", "RefreshCreateTime",  GlobalParameters.ProfileFilePath)))
                        {
                            if (iProfile.GetValue("HPCTask", "RefreshCreateTime",  GlobalParameters.ProfileFilePath) == "1")
                            {
                                cbCreateTime.Checked = true;
                                if (!string.IsNullOrEmpty(iProfile.GetValue("HPCTask", "CreateTime",  GlobalParameters.ProfileFilePath)))
                                {
                                    string[] lastChooseTime = iProfile.GetValue("HPCTask", "CreateTime",  GlobalParameters.ProfileFilePath).Split(new char[] { ',' });
                                    // Setting the start first fires dtpStartCr_ValueChanged, which
                                    // raises the end picker's MinDate. The end is set after, and
                                    // its handler then caps the start picker's MaxDate.
                                    dtpStartCr.Value = DateTime.Parse(lastChooseTime[0]);
                                    dtpEndCr.Value = DateTime.Parse(lastChooseTime[1]);
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(iProfile.GetValue("HPCTask", "RefreshUpdateTime",  GlobalParameters.ProfileFilePath)))
                        {
                            if (iProfile.GetValue("HPCTask", "RefreshUpdateTime",  GlobalParameters.ProfileFilePath) == "1")
                            {
                                cbUpdateTime.Checked = true;
                                if (!string.IsNullOrEmpty(iProfile.GetValue("HPCTask", "UpdateTime",  GlobalParameters.ProfileFilePath)))
                                {
                                    string[] lastChooseTime = iProfile.GetValue("HPCTask", "UpdateTime",  GlobalParameters.ProfileFilePath).Split(new char[] { ',' });
                                    dtpStartUp.Value = DateTime.Parse(lastChooseTime[0]);
                                    dtpEndUp.Value = DateTime.Parse(lastChooseTime[1]);
                                }
                            }
                        }
                        break;
                    }
                default:
                    this.btnReset_Click(this, new EventArgs());
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Detaches the handler the constructor attached. The designer-wired handlers are left in
        /// place.
        /// </summary>
        private void TaskRefreshConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.cklbxType.ItemCheck -= cklbxType_ItemCheck;
        }

        #region 夹管显示
        /// <summary>
        /// The count spinner is usable only while the "latest" filter is checked.
        /// </summary>
        private void cbLatest_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbLatest.Checked)
            {
                this.nudLastest.Enabled = true;
            }
            else
            {
                this.nudLastest.Enabled = false;
            }
        }

        /// <summary>
        /// Wired to cbCreateTime by the designer; the create-time pickers are usable only while
        /// that box is checked.
        /// </summary>
        private void cbCustom_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbCreateTime.Checked)
            {
                this.dtpStartCr.Enabled = true;
                this.dtpEndCr.Enabled = true;
            }
            else
            {
                this.dtpStartCr.Enabled = false;
                this.dtpEndCr.Enabled = false;
            }
        }

        /// <summary>
        /// Same rule for the update-time pickers and cbUpdateTime.
        /// </summary>
        private void cbUpdateTime_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbUpdateTime.Checked)
            {
                this.dtpStartUp.Enabled = true;
                this.dtpEndUp.Enabled = true;
            }
            else
            {
                this.dtpStartUp.Enabled = false;
                this.dtpEndUp.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// 重置查询条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            // Each Checked change fires the matching CheckedChanged handler, so the pickers and
            // the spinner become disabled again.
            cbCreateTime.Checked = false;
            cbLatest.Checked = false;
            cbUpdateTime.Checked = false;
            nudLastest.Value = 0;
            // Checking every item raises ItemCheck, so btnOK is enabled and IsCheckedAll ticks
            // cbCheckAll.
            for (int i = 0; i < cklbxType.Items.Count; i++)
            {
                cklbxType.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// The four ValueChanged handlers bound each start/end pair: the end value becomes the
        /// start picker's MaxDate and the start value becomes the end picker's MinDate, so the
        /// start cannot pass the end or the end fall before the start.
        /// </summary>
        private void dtpEndCr_ValueChanged(object sender, EventArgs e)
        {
            dtpStartCr.MaxDate = dtpEndCr.Value;
        }

        private void dtpStartCr_ValueChanged(object sender, EventArgs e)
        {
            dtpEndCr.MinDate = dtpStartCr.Value;
        }

        private void dtpEndUp_ValueChanged(object sender, EventArgs e)
        {
            dtpStartUp.MaxDate = dtpEndUp.Value;
        }

        private void dtpStartUp_ValueChanged(object sender, EventArgs e)
        {
            dtpEndUp.MinDate = dtpStartUp.Value;
        }

      
        /// <summary>
        /// Pushes the box's state to every item; each SetItemChecked raises ItemCheck, and
        /// IsCheckedAll detaches this handler while it updates the box, so the loop does not
        /// re-enter it.
        /// </summary>
        private void cbCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            bool check = cbCheckAll.Checked;
            for (int i = 0; i < cklbxType.Items.Count; i++)
            {
                cklbxType.SetItemChecked(i, check);
            }
        }

        /// <summary>
        /// Any manual toggle clears cbInvert without firing its handler, which would otherwise
        /// invert the whole list again. cbInvert therefore shows only that the last change was an
        /// inversion.
        /// </summary>
        private void cklbxType_ItemCheck_1(object sender, ItemCheckEventArgs e)
        {
            if (cbInvert.Checked)
            {
                cbInvert.CheckedChanged -= cbInvert_CheckedChanged;
                cbInvert.Checked = false;
                cbInvert.CheckedChanged += cbInvert_CheckedChanged;
            }
            IsCheckedAll(e.Index, e.NewValue);
        }

        private void cbInvert_CheckedChanged(object sender, EventArgs e)
        {
            // Detaching this handler keeps each flipped item from clearing cbInvert mid-loop.
            // cklbxType_ItemCheck stays attached, so btnOK still follows the list.
            cklbxType.ItemCheck -= cklbxType_ItemCheck_1;
            for (int i = 0; i < cklbxType.Items.Count; i++)
            {
                cklbxType.SetItemChecked(i, !cklbxType.GetItemChecked(i));
            }
            cklbxType.ItemCheck += cklbxType_ItemCheck_1;
            // An index of -1 matches no item, so every state is read from the list after the
            // inversion has been applied.
            IsCheckedAll(-1, CheckState.Checked);
        }

        /// <summary>
        /// Decides whether every item is checked, taking the pending state of the item at index
        /// from value, because ItemCheck runs before that item changes. For example, if three items
        /// are checked and item 1 is turning Unchecked, the loop stops at i == 1 with allChecked
        /// false.
        /// </summary>
        private void IsCheckedAll(int index, CheckState value)
        {
            bool allChecked = true;
            for (int i = 0; i < cklbxType.Items.Count; i++)
            {
                if (i == index)
                {
                    if (value == CheckState.Unchecked)
                    {
                        allChecked = false;
                        break;
                    }
                }
                else
                {
                    if (!cklbxType.GetItemChecked(i))
                    {
                        allChecked = false;
                        break;
                    }
                }
            }

            // The box's handler is detached while it is synced, so setting Checked does not check
            // or uncheck the whole list. It is changed only when it disagrees with the computed
            // state.
            cbCheckAll.CheckedChanged -= cbCheckAll_CheckedChanged;
            if (allChecked && !cbCheckAll.Checked)
            {
                cbCheckAll.Checked = true;
            }
            else if (!allChecked && cbCheckAll.Checked)
            {
                cbCheckAll.Checked = false;
            }
            cbCheckAll.CheckedChanged += cbCheckAll_CheckedChanged;
        }
    }
}
