/*
 * Shows and manages the data stored on an instrument reached through the iDPC interface, with
 * calibration tasks on one ribbon tab and snapshots on another. Refresh buttons read counts and
 * items from the device into list views. Each task's Task object is kept in the item's Tag and its
 * device index in the item's Name, and selecting a task makes LoadTask fill the detail labels and
 * the As Found/As Left grid. Delete handlers call the device first and only then adjust the list,
 * renumbering display numbers and stored indices. Export handlers copy the visible labels and rows
 * into DataTables, write them through ADOExcelCreater into a per-culture, per-instrument template
 * and open the result, while SetStyle and SetBase colour the ribbon controls.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using RibbonStyle;
using torlaRia.Excel;
using torlaRia.Main.Base;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// 表示一种过程校准器的操作界面和功能。
    /// </summary>
    public class DPCInstrument : Form
    {
        /// <summary>
        /// 存放仪表的名称
        /// </summary>
        private string gaugeName;

        /// <summary>
        /// 存放当前关联的具体仪表实例
        /// </summary>
        private iInstrument instrument=null;

        /// <summary>
        /// 初始化DPCInstrument类的新实例。
        /// </summary>
        /// <param name="inst">iInstrument接口类型参数，用于在初始化时构造仪表实例。</param>
        public DPCInstrument(iInstrument inst)
        {
            // 初始化组件
            InitializeComponent();

            // "Azure" matches no case in SetStyle, so the default palette is applied. Its base
            // 215,227,242 has a brightness of about 0.9, so SetBase gives tab and button text the
            // darkened shade 119,136,156.
            SetStyle("Azure");
            
            // 刷新列表大小
            lstSnapshot_Resize(lstSnapshot, new EventArgs());

            // 保存仪表实例
            instrument = inst;

            // 从配置文件中读取仪表名称，如果没有则使用仪表自身的序列号
            string name = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            // When the profile returns null or an empty string, the serial number is used instead.
            // rbtnCustomName_Click writes to the same "GaugeName" section under the same
            // serial-number key, so a saved rename is picked up here the next time the form opens.
            gaugeName = string.IsNullOrEmpty(name) ? inst.SerialNumber : name;

            // 设置窗口标题栏
            Text = string.Format("{0} ({1})", inst.Model, gaugeName);
        }
        #region Task选项卡页面处理
        // 当头部列标尺被拉动时
        private void lstTask_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // 防止改变列表头的大小（用头部的第一个列标尺调整各个列的大小）
            if (e.ColumnIndex >= 0)
            {
                // Setting NewWidth back to the current width along with Cancel keeps the column at
                // its size. Because the test is ColumnIndex >= 0, every column is pinned, and that
                // holds for lstTaskData too, which is wired to this same handler.
                e.Cancel = true;
                e.NewWidth = ((ListView)(sender)).Columns[e.ColumnIndex].Width;
            }
        }
        // 当在List列表中选择任务时执行
        private void lstTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection becomes empty, for example after
            // a delete or a clear, so that case is skipped and the details keep their current
            // text.
            if (lstTask.SelectedItems.Count > 0)
            {
                // btnTaskRefresh_Click stored the Task read from the device in Tag, so the details
                // are shown from that object and no device read happens here.
                Task t = (Task)lstTask.SelectedItems[0].Tag;
                LoadTask(t);
            }
        }
        // 根据List列表中所选择的任务进行显示
        private void LoadTask(Task t)
        {
            lblTaskIdentity.Text = t.UUT_Identify;
            // The category text comes from a two-dimensional table indexed by the main and sub
            // instrument type, both cast to int, so both enum values must lie inside that table's
            // bounds.
            lblTaskCategory.Text = AsCalCategoryText.Categories[(int)t.InstrumentMainType, (int)t.InstrumentSubType];
            lblTaskName.Text = t.UUT_Name;
            lblTaskCustomer.Text = t.UUT_Customer;

            // These keys are used below to place rows and again in btnTaskExport_Click, which
            // reads each group's items separately to build the As Found and As Left sheets.
            lstTaskData.Groups.Add("AsFound", iResource.GetString("AsFound"));
            lstTaskData.Groups.Add("AsLeft", iResource.GetString("AsLeft"));

            // The input line shows only the name for vortex meters and loop signals, and the name
            // plus the pulse frequency in Hz for totalizers. Every other type shows the name,
            // range and unit; for example a name In with range texts 0 and 100 and unit kPa gives
            // "In, (0 to 100)kPa".
            if (t.InstrumentType == InstrumentType.FlowVortexmeter)
            {
                lblTaskInput.Text = string.Format("{0}", t.UUT_InputName);              
            }
            else if(t.InstrumentType == InstrumentType.FlowTotalizer)
            {
                lblTaskInput.Text = string.Format("{0}({1}Hz)", t.UUT_InputName, t.PulseFreq);               
            }
            else if (t.InstrumentType == InstrumentType.LoopSignal)
            {
                lblTaskInput.Text = string.Format("{0}", t.UUT_InputName);   
            }
            else
            {
                lblTaskInput.Text = string.Format("{0}, ({1} to {2}){3}", t.UUT_InputName, t.UUT_InputMinText, t.UUT_InputMaxText, t.UUT_InputUnit);                
            }

            // For AppType.Value outputs only two categories get real text. The instant-flow
            // category shows the name alone, while the totalizer category adds the K factor per P
            // and the total, e.g. "Q(K=0.5L/P, Total=100L)" for K 0.5, unit L and maximum 100. Any
            // other Value output shows the placeholder.
            if (t.OutputAppType == AppType.Value)
            {
                if (t.Category == AsCalCategory.FLOWINSTANT)
                {
                    lblTaskOutput.Text = t.UUT_OutputName;
                }
                else if (t.Category == AsCalCategory.FLOWTOTALIZER)
                {
                    lblTaskOutput.Text = string.Format("{0}(K={1}{2}/P, Total={3}{4})", t.UUT_OutputName, t.K, t.UUT_OutputUnit, t.UUT_OutputMax,t.UUT_OutputUnit);
                }
                else
                {
                    lblTaskOutput.Text = "-----";
                }
            }
            else if (t.OutputAppType == AppType.PM)
            {
                lblTaskOutput.Text = string.Format("{0}, ({1} to {2}){3}", t.UUT_OutputName, t.UUT_OutputMinText, t.UUT_OutputMaxText, t.UUT_OutputUnit);
            }
            else
            {
                // Outputs numbered AppMEANumber.ST show the name alone; every other non-PM,
                // non-Value output shows the name with its range and unit, in the same form as the
                // PM branch.
                if (t.OutputAppNumber == AppMEANumber.ST)
                {
                    lblTaskOutput.Text = string.Format("{0}", t.UUT_OutputName);
                }
                else
                {
                    lblTaskOutput.Text = string.Format("{0}, ({1} to {2}){3}", t.UUT_OutputName, t.UUT_OutputMinText, t.UUT_OutputMaxText, t.UUT_OutputUnit);
                }
            }

            lblTolerance.Text = t.ToleranceText;
            lblTransferFunction.Text = t.TransFunctionText;
            lblTaskOperator.Text =t.Operator;
            lblTaskEnvironment.Text = string.Format("{0}, {1}", t.TemperatureText, t.HumidityText);

            // Old rows are removed before the grid is rebuilt, so switching between tasks never
            // mixes their readings.
            lstTaskData.Items.Clear();
            string columnText;

            // Each branch relabels data columns 1 to 4 and the eight summary title labels, then
            // fills the rows and summary values. Column 0 keeps its designed header and gets an
            // empty cell in every row.
            switch (t.Category)
            {
                case AsCalCategory.SWITCH:
                    {
                        lstTaskData.Columns[1].Text = columnText = string.Format(iResource.GetString("Index"));
                        lstTaskData.Columns[2].Text = columnText = string.Format("{0}({1})", iResource.GetString("Closed"), t.UUT_InputUnit);
                        lstTaskData.Columns[3].Text = columnText = string.Format("{0}({1})", iResource.GetString("Open"), t.UUT_InputUnit);
                        lstTaskData.Columns[4].Text = columnText = string.Format("{0}({1})", iResource.GetString("Error"), t.UUT_InputUnit);

                        // Switch tasks always show exactly three readings. Row i takes the closed
                        // value from data row 0 and the open value from data row 1 at column i, so
                        // both text arrays and AsFoundErrorsText/AsLeftErrorsText need at least
                        // three entries. As Found and As Left rows are added in turn, but each
                        // lands in its own group.
                        for (int i = 0; i < 3; i++) //三组数据
                        {
                            if (t.AsFoundCalibrated)
                            {
                                ListViewItem lvItem = new ListViewItem(new string[] { string.Empty, string.Format("{0}", i + 1), t.AsFoundDataText[0, i], t.AsFoundDataText[1, i], t.AsFoundErrorsText[i] }, lstTaskData.Groups["AsFound"]);
                                lstTaskData.Items.Add(lvItem);
                            }

                            if (t.AsLeftCalibrated)
                            {
                                ListViewItem lvItem = new ListViewItem(new string[] { string.Empty, string.Format("{0}", i + 1), t.AsLeftDataText[0, i], t.AsLeftDataText[1, i], t.AsLeftErrorsText[i] }, lstTaskData.Groups["AsLeft"]);
                                lstTaskData.Items.Add(lvItem);
                            }
                        }

                        // For switches the four summary slots carry other quantities: the
                        // max-error slot shows the set point, the hysteresis slot the max error,
                        // the span slot the max deadband and the zero slot the min deadband.
                        // btnTaskExport_Click copies these labels by position, so the AsReport
                        // sheet carries the same remapping.
                        lblAsFoundMaxErrorTitle.Text = lblAsLeftMaxErrorTitle.Text = columnText = iResource.GetString("SetPoint");
                        lblAsFoundMaxHysteresisTitle.Text = lblAsLeftMaxHysteresisTitle.Text = columnText = iResource.GetString("MaxError");
                        lblAsFoundSpanErrorTitle.Text = lblAsLeftSpanErrorTitle.Text = columnText = iResource.GetString("MaxDeadband");
                        lblAsFoundZeroErrorTitle.Text = lblAsLeftZeroErrorTitle.Text = columnText = iResource.GetString("MinDeadband");

                        // The set point is the first calibration point with the input unit
                        // appended directly, e.g. 50 and psi give "50psi", so CalPointList must
                        // hold at least one entry.
                        lblAsFoundMaxError.Text = string.Format("{0}{1}", t.CalPointList[0], t.UUT_InputUnit);
                        lblAsFoundMaxHysteresis.Text = t.AsFoundMaxErrorText;
                        lblAsFoundSpanError.Text = t.AsFoundMaxDeadbandText;
                        lblAsFoundZeroError.Text = t.AsFoundMinDeadbandText;

                        lblAsLeftMaxError.Text = string.Format("{0}{1}", t.CalPointList[0], t.UUT_InputUnit);
                        lblAsLeftMaxHysteresis.Text = t.AsLeftMaxErrorText;
                        lblAsLeftSpanError.Text = t.AsLeftMaxDeadbandText;
                        lblAsLeftZeroError.Text = t.AsLeftMinDeadbandText;
                    }
                    break;
                case AsCalCategory.FLOWTOTALIZER:
                    {
                        // The header formats for columns 2 and 3 contain no placeholder, so these
                        // headers are exactly "Q(si)" and "Q(i)" and the output unit passed with
                        // them does not appear.
                        lstTaskData.Columns[1].Text = columnText = string.Format(iResource.GetString("Index"));
                        lstTaskData.Columns[2].Text = columnText = string.Format("Q(si)", t.UUT_OutputUnit);
                        lstTaskData.Columns[3].Text = columnText = string.Format("Q(i)", t.UUT_OutputUnit);
                        lstTaskData.Columns[4].Text = columnText = string.Format("{0}(Q)", iResource.GetString("Error"));

                        for (int i = 0; i < 3; i++) //三组数据
                        {
                            if (t.AsFoundCalibrated)
                            {
                                // Each row repeats UUT_OutputMax as the Q(si) cell next to the
                                // reading from data row 0 at column i. Data row 1 is not shown for
                                // totalizers.
                                ListViewItem lvItem = new ListViewItem(new string[] { string.Empty, string.Format("{0}", i + 1),string.Format("{0}",t.UUT_OutputMax), t.AsFoundDataText[0, i], t.AsFoundErrorsText[i] }, lstTaskData.Groups["AsFound"]);
                                lstTaskData.Items.Add(lvItem);
                            }

                            if (t.AsLeftCalibrated)
                            {
                                ListViewItem lvItem = new ListViewItem(new string[] { string.Empty, string.Format("{0}", i + 1),  string.Format("{0}",t.UUT_OutputMax), t.AsLeftDataText[0, i], t.AsLeftErrorsText[i] }, lstTaskData.Groups["AsLeft"]);
                                lstTaskData.Items.Add(lvItem);
                            }
                        }

                        // Totalizers have a single summary figure. Max error keeps its title, the
                        // other six titles and values become "-----", and the max error texts are
                        // shown without a % suffix.
                        lblAsFoundMaxErrorTitle.Text = lblAsLeftMaxErrorTitle.Text = columnText = iResource.GetString("MaxError");
                        lblAsFoundMaxHysteresisTitle.Text = lblAsLeftMaxHysteresisTitle.Text = columnText = "-----";
                        lblAsFoundSpanErrorTitle.Text = lblAsLeftSpanErrorTitle.Text = columnText = "-----";
                        lblAsFoundZeroErrorTitle.Text = lblAsLeftZeroErrorTitle.Text = columnText = "-----";
                        lblAsFoundMaxHysteresis.Text = lblAsLeftMaxHysteresis.Text = columnText = "-----";
                        lblAsFoundSpanError.Text = lblAsLeftSpanError.Text = columnText = "-----";
                        lblAsFoundZeroError.Text = lblAsLeftZeroError.Text = columnText = "-----";

                        lblAsFoundMaxError.Text = t.AsFoundMaxErrorText;
                        lblAsLeftMaxError.Text = t.AsLeftMaxErrorText;                      
                    }
                    break;
                default:
                    {
                        // Set points are labelled in the input unit, the up and down readings in
                        // the output unit, and the error column in percent.
                        lstTaskData.Columns[1].Text = columnText = string.Format("{0} ({1})", iResource.GetString("SetPoint"), t.UUT_InputUnit);
                        lstTaskData.Columns[2].Text = columnText = string.Format("{0} ({1})", iResource.GetString("Up"), t.UUT_OutputUnit);
                        lstTaskData.Columns[3].Text = columnText = string.Format("{0} ({1})", iResource.GetString("Down"), t.UUT_OutputUnit);
                        lstTaskData.Columns[4].Text = columnText = string.Format("{0}(%)", iResource.GetString("Error"));

                        // Here there is one row per calibration point instead of a fixed three.
                        // CalPointListText, both data text arrays and both error text arrays must
                        // each hold at least CalPointCount entries.
                        for (int i = 0; i < t.CalPointCount; i++) //表格：三组数据
                        {
                            if (t.AsFoundCalibrated)
                            {
                                ListViewItem lvItem = new ListViewItem(new string[] { string.Empty, t.CalPointListText[i], t.AsFoundDataText[0, i], t.AsFoundDataText[1, i], t.AsFoundErrorsText[i] }, lstTaskData.Groups["AsFound"]);
                                lstTaskData.Items.Add(lvItem);
                            }

                            if (t.AsLeftCalibrated)
                            {
                                ListViewItem lvItem = new ListViewItem(new string[] { string.Empty, t.CalPointListText[i], t.AsLeftDataText[0, i], t.AsLeftDataText[1, i], t.AsLeftErrorsText[i] }, lstTaskData.Groups["AsLeft"]);
                                lstTaskData.Items.Add(lvItem);
                            }
                        }


                        lblAsFoundMaxErrorTitle.Text = lblAsLeftMaxErrorTitle.Text = columnText = iResource.GetString("MaxError");
                        lblAsFoundMaxHysteresisTitle.Text = lblAsLeftMaxHysteresisTitle.Text = columnText = iResource.GetString("MaxHysteresis");
                        lblAsFoundSpanErrorTitle.Text = lblAsLeftSpanErrorTitle.Text = columnText = iResource.GetString("SpanError");
                        lblAsFoundZeroErrorTitle.Text = lblAsLeftZeroErrorTitle.Text = columnText = iResource.GetString("ZeroError");

                        // A % sign is appended only when the numeric value is not NaN, so a figure
                        // that was never computed shows its text alone. For example,
                        // AsFoundMaxError 0.25 with text "0.25" shows "0.25%".
                        lblAsFoundMaxError.Text = string.Format("{0}{1}", t.AsFoundMaxErrorText, double.IsNaN(t.AsFoundMaxError) ? "" : "%");
                        lblAsFoundMaxHysteresis.Text = string.Format("{0}{1}", t.AsFoundMaxHysteresisText, double.IsNaN(t.AsFoundMaxHysteresis) ? "" : "%");
                        lblAsFoundSpanError.Text = string.Format("{0}{1}", t.AsFoundSpanErrorText, double.IsNaN(t.AsFoundSpanError) ? "" : "%");
                        lblAsFoundZeroError.Text = string.Format("{0}{1}", t.AsFoundZeroErrorText, double.IsNaN(t.AsFoundZeroError) ? "" : "%");

                        lblAsLeftMaxError.Text = string.Format("{0}{1}", t.AsLeftMaxErrorText, double.IsNaN(t.AsLeftMaxError) ? "" : "%");
                        lblAsLeftMaxHysteresis.Text = string.Format("{0}{1}", t.AsLeftMaxHysteresisText, double.IsNaN(t.AsLeftMaxHysteresis) ? "" : "%");
                        lblAsLeftSpanError.Text = string.Format("{0}{1}", t.AsLeftSpanErrorText, double.IsNaN(t.AsLeftSpanError) ? "" : "%");
                        lblAsLeftZeroError.Text = string.Format("{0}{1}", t.AsLeftZeroErrorText, double.IsNaN(t.AsLeftZeroError) ? "" : "%");
                    }
                    break;
            }
        }
        // 将Task窗口中的所有属性以及数据清空（在删除任务时调用）
        private void UnLoadTask()
        {
            // Puts the detail area back into its empty state after the last task is removed and
            // before a refresh. The summary title labels are left with whatever LoadTask last
            // wrote into them.
            lblTaskIdentity.Text = "-----";
            lblTaskCategory.Text = "-----";
            lblTaskName.Text = "-----";
            lblTaskCustomer.Text = "-----";                 

            lblTaskInput.Text = "-----";
            lblTaskOutput.Text = "-----";
            lblTolerance.Text = "-----";
            lblTransferFunction.Text = "-----";
            lblTaskOperator.Text = "-----";
            lblTaskEnvironment.Text = "-----";

            // Only headers 1 to 3 are reset, so the header of column 4 keeps the text from the
            // last category loaded.
            lstTaskData.Items.Clear();
            string columnText;

            lstTaskData.Columns[1].Text = columnText = iResource.GetString("SetPoint");
            lstTaskData.Columns[2].Text = columnText = iResource.GetString("Up");
            lstTaskData.Columns[3].Text = columnText = iResource.GetString("Down");

            // These ForeColor resets cover the max-error, span and zero value labels only; the two
            // hysteresis value labels keep their colour.
            lblAsFoundMaxError.Text = "-----";
            lblAsFoundMaxError.ForeColor = Color.Black;
            lblAsFoundMaxHysteresis.Text = "-----";
            lblAsFoundSpanError.Text = "-----";
            lblAsFoundSpanError.ForeColor = Color.Black;
            lblAsFoundZeroError.Text = "-----";
            lblAsFoundZeroError.ForeColor = Color.Black;

            lblAsLeftMaxError.Text = "-----";
            lblAsLeftMaxError.ForeColor = Color.Black;
            lblAsLeftMaxHysteresis.Text = "-----";
            lblAsLeftSpanError.Text = "-----";
            lblAsLeftSpanError.ForeColor = Color.Black;
            lblAsLeftZeroError.Text = "-----";
            lblAsLeftZeroError.ForeColor = Color.Black;

        }

        private void lblTaskOutput1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 任务数据列表大小改变时，平均分配各数据列的宽度
        /// </summary>
        private void lstTaskAsFound_Resize(object sender, EventArgs e)
        {
            // The list width is split into four equal shares for columns 1 to 4, each one pixel
            // short; a 600-pixel list gives 149-pixel columns. Column 0 keeps its width. This
            // handler is wired to lstTaskData, which must have at least five columns.
            ListView lst = sender as ListView;
            for (int i = 0; i < 4; ++i)//3组数据，第二列开始。
            {
                lst.Columns[i + 1].Width = lst.Width / 4 - 1;
            }
            lst.Refresh();
        }
        #endregion
        #region Snapshot选项卡页面处理

        // 当头部列标尺被拉动时
        private void lstSnapshot_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Here only column 0 is pinned, and columns 1 to 8 can be dragged. lstSnapshot_Resize
            // sets columns 5 to 8 again whenever the list changes size.
            if (e.ColumnIndex == 0)// 只能调整头部第一个列的大小，这样做的原因是后面列的大小由第一个列标尺自动调整大小
            {
                e.Cancel = true;
                e.NewWidth = ((ListView)(sender)).Columns[e.ColumnIndex].Width;
            }
        }
        // 在lstSnapshot的Item项被点击时执行
        private void lstSnapshot_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // All three buttons follow each selection change: they are enabled when an item
            // becomes selected and disabled when one is deselected. With MultiSelect off, they
            // therefore track whether anything is selected, even though the delete-all and export
            // handlers do not read the selection.
            btnSnapshotDeleteALL.Enabled = btnSnapshotExport.Enabled = btnSnapshotDelete.Enabled = e.IsSelected;
        }
        #endregion

        #region Tasks选项卡，子任务列表处理
        /// <summary>
        /// 在Task子任务列表中选择某个任务发生改变时
        /// </summary>
        /// <param name="sender">触发事件的相关对象</param>
        /// <param name="e">选择列表项的参数对象</param>
        private void lstTask_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Same rule for the task buttons. btnTaskDeleteALL_Click also switches them off itself
            // after clearing the list.
            btnTaskDeleteALL.Enabled = btnTaskExport.Enabled = btnTaskDelete.Enabled = e.IsSelected;
        }
        #endregion

        #region “窗口整体风格+窗口相关事件” 代码处理的函数
        /// <summary>
        /// 当单击工具栏任务列表时执行
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void tab1_Click(object sender, EventArgs e)
        {
            if (tabInstrument.SelectedTab.Equals(tabTask))
            {
            }            
        }

        /// <summary>
        /// 在仪表界面打开时执行
        /// </summary>
        /// <param name="sender">触发事件的控件对象</param>
        /// <param name="e">地事件参数</param>
        private void IDPCInstrument_Load(object sender, EventArgs e)
        {
                      
        }

        /// <summary>
        /// 点击仪表名称修改选项时执行，其目的是为了将这个仪表的外号保存到配置文件中
        /// </summary>
        /// <param name="sender">事件触发对象</param>
        /// <param name="e">事件参数</param>
        private void rbtnCustomName_Click(object sender, EventArgs e)
        {
            //点击自定义仪表名称
            Rename fu = new Rename(gaugeName);
            // Nothing changes unless the dialog returns OK. The new name then updates the field,
            // the title (in the constructor's "Model (name)" form) and the profile entry under the
            // serial-number key that the constructor reads.
            if (fu.ShowDialog() == DialogResult.OK)
            {
                gaugeName = fu.name;
                Text = string.Format("{0} ({1})", instrument.Model, gaugeName);
                //保存自定义的仪表名称
                iProfile.SetValue("GaugeName", instrument.SerialNumber, gaugeName, GlobalParameters.ProfileFilePath);
            }
        }
        #endregion

        #region “样式相关” 代码处理的函数
        /// <summary>
        /// 当改变风格选定项索引时执行
        /// </summary>
        /// <param name="sender">触发改变事件的来源对象</param>
        /// <param name="e">事件参数</param>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The argument is fixed, so every selection applies the same palette, and since
            // "Azure" is not a case in SetStyle the default branch runs.
            SetStyle("Azure");
        }

        /// <summary>
        /// Maps a theme name to a form background and passes a base colour and halo colour to
        /// SetBase. Any name not listed, including the "Azure" used by this form, falls to the
        /// default. FG is used only by the Dark and Nature branches; the other branches pass their
        /// halo colour directly.
        /// </summary>
        public void SetStyle(string Name)
        {
            Color FG = Color.White;
            switch (Name)
            {
                case "Dark":
                    BackColor = Color.FromArgb(88, 77, 69);//黑
                    FG = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, FG);
                    break;
                case "Nature":
                    BackColor = Color.FromArgb(78, 127, 52);//绿
                    FG = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, FG);
                    break;
                case "Dawn":
                    BackColor = Color.FromArgb(177, 108, 45);//橘色
                    SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;
                case "Corn":
                    BackColor = Color.FromArgb(230, 193, 106);//白
                    SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;
                case "Chocolate":
                    BackColor = Color.FromArgb(87, 54, 34);//黑
                    SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;
                case "Navy":
                    BackColor = Color.FromArgb(88, 121, 169);//蓝
                    SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;
                case "Ice":
                    BackColor = Color.FromArgb(235, 243, 236);//白
                    SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));
                    break;
                case "Vanilla":
                    BackColor = Color.FromArgb(233, 243, 213);//白
                    SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));
                    break;
                case "Canela":
                    BackColor = Color.FromArgb(235, 226, 197);//白
                    SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));
                    break;
                case "Cake":
                    BackColor = Color.FromArgb(235, 213, 197);//白
                    SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));
                    break;
                default:
                    // The background 191,219,255 equals the designer colour of tabPageSwitcher1
                    // and tabInstrument, and the base 215,227,242 equals the designer BaseColor of
                    // the pages and panels, so the default theme reproduces the designed look.
                    BackColor = Color.FromArgb(191, 219, 255);//白
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }

        /// <summary>
        /// 设置窗口的风格基色
        /// </summary>
        /// <param name="R">红</param>
        /// <param name="G">绿</param>
        /// <param name="B">蓝</param>
        /// <param name="HaloColor">颜色</param>
        public void SetBase(Int32 R, Int32 G, Int32 B, Color HaloColor)
        {
            // Layout is suspended while many nested controls are recoloured. Only direct children
            // of panel1 are visited, and types are compared exactly with GetType, so subclasses of
            // TabStrip, TabPageSwitcher, TabStripPage, TabPanel or RibbonButton are not styled.
            SuspendLayout();
            foreach (Control C in panel1.Controls)
            {
                // The renderer is cast to TabStripProfessionalRenderer, so the strip must use that
                // renderer. The strip's base becomes the given base raised by 4,3,3, e.g.
                // 215,227,242 gives 219,230,245.
                if (typeof(TabStrip) == C.GetType())
                {
                    ((TabStripProfessionalRenderer)(((TabStrip)C).Renderer)).HaloColor = HaloColor;
                    ((TabStripProfessionalRenderer)(((TabStrip)C).Renderer)).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    for (int i = 0; i < ((TabStrip)C).Items.Count; i++)
                    {
                        // Every item on the strip is cast to Tab, so the strip must hold only Tab
                        // items.
                        Tab t = (Tab)((TabStrip)C).Items[i];
                        // Text contrasts with the base by brightness, which is (max+min)/2/255.
                        // Below 0.5 the base is lightened by 76,71,66, otherwise it is darkened by
                        // 96,91,86. Color.FromArgb throws when a component leaves 0..255, and the
                        // catch falls back to 250 or 10 grey. For example, Dark's base 87,61,53
                        // has brightness 70/255, about 0.27, and gets 163,132,119.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try
                            {
                                t.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); ;
                            }
                            catch
                            {
                                t.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            try
                            {
                                t.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); ;
                            }
                            catch
                            {
                                t.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    // The strip background is the base shifted by -24,-8,+12, so 215,227,242
                    // becomes 191,219,254. This line has no fallback, so it needs R of at least
                    // 24, G of at least 8 and B of at most 243; every base passed by SetStyle
                    // stays inside those limits.
                    C.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);

                }
                if (typeof(TabPageSwitcher) == C.GetType())
                {
                    // Uses the same shifted colour as the tab strip, so the switcher and the strip
                    // share one background.
                    C.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control C1 in C.Controls)
                    {
                        // Pages get the plain base colour for both BaseColor and BaseColorOn.
                        if (typeof(TabStripPage) == C1.GetType())
                        {
                            ((TabStripPage)C1).BaseColor = Color.FromArgb(R, G, B);
                            ((TabStripPage)C1).BaseColorOn = Color.FromArgb(R, G, B);

                            foreach (Control C2 in C1.Controls)
                            {
                                if (typeof(TabPanel) == C2.GetType())
                                {
                                    // Panels use the same brightness rule for their text, then
                                    // take the base as BaseColor and the base raised by 16,11,6 as
                                    // BaseColorOn; 215,227,242 gives 231,238,248. With the bases
                                    // SetStyle uses, no component passes 255.
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            C2.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            C2.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            C2.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            C2.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    ((TabPanel)C2).BaseColor = Color.FromArgb(R, G, B);
                                    ((TabPanel)C2).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    // Only RibbonButtons placed directly inside a panel are
                                    // restyled: InfoColor becomes the base, and ForeColor follows
                                    // the same light/dark rule with the same fallbacks.
                                    foreach (Control C3 in C2.Controls)
                                    {
                                        if (typeof(RibbonButton) == C3.GetType())
                                        {
                                            ((RibbonButton)C3).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonButton BB = (RibbonButton)C3;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    BB.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    BB.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    BB.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    BB.ForeColor = Color.FromArgb(10, 10, 10);
                                                }
                                            }
                                        }
                                    }

                                }
                            }//选项
                        }
                    }//选项卡切换控件
                }
            }//主界面
            // Passing false resumes layout without forcing an immediate layout pass.
            ResumeLayout(false);
        }

        /// <summary>
        /// 在14寸屏幕居然显示不全，奇葩了，我调整下列表和布局。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstSnapshot_Resize(object sender, EventArgs e)
        {
            // Columns 0 to 4 keep their widths, and the remaining width is split evenly over the
            // rest (four columns with the designed nine), each one pixel short. For example, a
            // 900-pixel list whose first five columns total 420 gives 480/4 = 120, so columns 5 to
            // 8 get 119. The list must have more than five columns, or the division fails. The
            // constructor calls this once directly.
            ListView lst = (ListView)sender;
            int fixedcolcnt = 5;
            int colwidth = lst.Width;
            for (int i = 0; i < fixedcolcnt; ++i)
            {
                colwidth -= lst.Columns[i].Width;
            }
            int dynwidth = colwidth / (lst.Columns.Count - fixedcolcnt);
            for (int i = 0; i < lst.Columns.Count - fixedcolcnt; ++i)
            {
                lst.Columns[i + 5].Width = dynwidth - 1;
            }
        }
        #endregion

        #region "Task的抓取、删除、浏览、导出、更新固件等" 代码处理的函数
        /// <summary>
        /// Disables the task ribbon panel and the snapshot tab and shows a wait cursor while the
        /// device is read. Both are restored on each exit path, including Abort.
        /// </summary>
        private void btnTaskRefresh_Click(object sender, EventArgs e)
        {             
            // 界面初始化
            tabPanelTask.Enabled = tabSnapshot.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            // The details are cleared first, so they never show a task from the previous list
            // during or after the refresh.
            UnLoadTask();

            // 开始刷新
            int count = 0;
            // index counts only tasks that were read successfully, starting at 1, while Name keeps
            // the device position i. After an ignored read the two differ: device tasks 0,1,2 with
            // task 1 ignored show as 1 and 2 with Names "0" and "2", and btnTaskDelete_Click uses
            // Name.
            int index = 1;
            // The instrument passed to the constructor must implement iDPC; otherwise the as cast
            // gives null.
            iDPC dpc = instrument as iDPC;
            if (dpc.GetTaskCount(out count))
            {
                // The list is cleared only once the count has been read. If the count read fails,
                // the previous items remain and only the error box is shown.
                lstTask.Items.Clear();

                for (int i = 0; i < count; i++)
                {
                    Task t = new Task();

                    // Each task is read again until it succeeds or the user picks another choice.
                    // Retry repeats the read, Ignore skips this task, and Abort restores the UI
                    // and returns with the tasks read so far and no auto-selection.
                    while (true)
                    {
                        if (dpc.GetTask(i, out t))
                        {
                            // The tick appears when either the As Found or the As Left pass holds
                            // data.
                            bool isCalibrated = t.AsFoundCalibrated || t.AsLeftCalibrated;

                            ListViewItem lvItem = new ListViewItem(new string[] { "",
                                                                                  string.Format("{0}", index++),
                                                                                  t.UUT_Identify,
                                                                                  t.UpdateDate.ToString("yyyy-MM-dd"),
                                                                                  isCalibrated ? "√":""});
                            // Tag feeds LoadTask and btnTaskExport_Click, and Name holds the
                            // device index used by btnTaskDelete_Click.
                            lvItem.Tag = t; //存标签
                            lvItem.Name = i.ToString();
                            lstTask.Items.Add(lvItem);
                            break;
                        }

                        DialogResult result = MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), "", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);

                        if (result == DialogResult.Abort)
                        {
                            // 界面恢复
                            tabPanelTask.Enabled = tabSnapshot.Enabled = true;
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        else if (result == DialogResult.Ignore)
                        {
                            break;
                        }
                    }

                }//end for
            }
            else
            {
                MessageBox.Show(iResource.GetString("MSGObtainingTaskError"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Selecting the first item raises SelectedIndexChanged, which loads its details
            // through LoadTask.
            if (lstTask.Items.Count > 0 && lstTask.SelectedItems.Count == 0) //没有选择一项将自动选第一项
            {
                lstTask.Items[0].Selected = true;
            }

            // 界面恢复
            tabPanelTask.Enabled = tabSnapshot.Enabled = true;
            this.Cursor = Cursors.Default;
        }
        private void btnTaskDelete_Click(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                iDPC dpc = instrument as iDPC;
                int index = lstTask.SelectedIndices[0];
                // The device is addressed by the index saved in Name rather than by list position,
                // because ignored reads during refresh can leave gaps between the two.
                int deviceIndex = int.Parse(lstTask.Items[index].Name);

                if (dpc.DeleteTask(deviceIndex))
                {
                    lstTask.Items.RemoveAt(index);
                    // DoEvents processes pending window messages, such as the repaint after the
                    // removal, before a new selection is made.
                    Application.DoEvents();

                    if (lstTask.Items.Count > 0)
                    {
                        // The item that was above the removed one is selected, or the new first
                        // item when the first was removed, and the selection change reloads the
                        // details through LoadTask.
                        if (index > 0)
                        {
                            lstTask.Items[index - 1].Selected = true;
                        }
                        else
                        {
                            lstTask.Items[0].Selected = true;
                        }

                        // Display numbers are rewritten as 1..n, and every stored device index
                        // above the deleted one drops by one. For example, Names "0","2","3" after
                        // deleting "2" become "0" and "2", so later deletes address the shifted
                        // positions.
                        for (int i = 0; i < lstTask.Items.Count; i++)
                        {
                            lstTask.Items[i].SubItems[1].Text = string.Format("{0}", i + 1);
                            int n = int.Parse(lstTask.Items[i].Name);
                            if (n > deviceIndex)
                            {
                                lstTask.Items[i].Name = (n - 1).ToString();
                            }
                        }
                    }
                    else
                    {
                        // With the last task gone, the details return to their empty state.
                        UnLoadTask();
                    }
                }
                else
                {
                    MessageBox.Show(iResource.GetString("MSGTaskDeleteFailed"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        private void btnTaskDeleteALL_Click(object sender, EventArgs e)
        {
            // The device is called only after the user confirms. If the device delete fails, the
            // list stays unchanged and no message is shown.
            if (MessageBox.Show(iResource.GetString("MSGQueryDeleteAllTask"), "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                iDPC dpc = instrument as iDPC;

                if (dpc.DeleteAllTasks())
                {
                    lstTask.Items.Clear();
                    Application.DoEvents();

                    UnLoadTask();

                    btnTaskDeleteALL.Enabled = btnTaskExport.Enabled = btnTaskDelete.Enabled = false;
                }
            }
        }
        private void btnTaskExport_Click(object sender, EventArgs e) //批量导出
        {
            // Runs only with a task selected. The exported figures are read from the detail labels
            // and lstTaskData as LoadTask filled them, so they describe the selected task.
            if (lstTask.SelectedItems.Count != 0)
            {
                SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                string DefaultDirectory = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (Directory.Exists(DefaultDirectory))
                {
                    dialog.InitialDirectory = DefaultDirectory;
                }
                // The filter has two entries, .xls and .pdf.
                dialog.Filter = @"*.xls|*.xls|*.pdf|*.pdf";

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // A .pdf target first requires OfficeHelper.CheckOfficeComponents to pass; the
                    // extension comparison is exact and case-sensitive.
                    if (System.IO.Path.GetExtension(dialog.FileName).Equals(".pdf"))
                    {
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                            return;
                    }
                }else
                    return;


                int index = lstTask.SelectedIndices[0];
                Task t =(Task) lstTask.SelectedItems[0].Tag;
                string localizationLanguage = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // The template path is built from the startup folder, the culture from the profile
                // and the instrument's class name, for example
                // <startup>\en-US\Templates\<class>\Task.xls, so each culture and instrument class
                // needs its own template.
                string templateFile = string.Format(@"{0}\{1}\Templates\{2}\Task.xls", Application.StartupPath, localizationLanguage, instrument.GetType().Name);
                // workbook starts null and is passed through every DataTableToExcel call; each
                // call returns the workbook handed to the next one, so all sheets end up in one
                // workbook.
                IWorkbook workbook = null;

                DataTable rT = new DataTable();

                // The UUT sheet gets Name/Value pairs. The texts come from the detail labels, and
                // the range bounds and units come straight from the Task object.
                rT.Columns.AddRange(new DataColumn[] { 
                                    new DataColumn("Name", typeof(string)),
                                    new DataColumn("Value", typeof(string)) });

                rT.Rows.Add(new object[] { "Identify", lblTaskIdentity.Text });
                rT.Rows.Add(new object[] { "Category", lblTaskCategory.Text });
                rT.Rows.Add(new object[] { "Name", lblTaskName.Text });
                rT.Rows.Add(new object[] { "Customer", lblTaskCustomer.Text });
                rT.Rows.Add(new object[] { "Operator", lblTaskOperator.Text });
                rT.Rows.Add(new object[] { "UUT Input", lblTaskInput.Text });
                rT.Rows.Add(new object[] { "UUT Output", lblTaskOutput.Text });
                rT.Rows.Add(new object[] { "Tolerance", lblTolerance.Text });
                rT.Rows.Add(new object[] { "Transfer Function", lblTransferFunction.Text });
                rT.Rows.Add(new object[] { "Environment", lblTaskEnvironment.Text });
                // The calibration date is the yyyy-MM-dd text in column 3 of the selected task
                // row.
                rT.Rows.Add(new object[] { "Cal. Date", lstTask.SelectedItems[0].SubItems[3].Text });
                rT.Rows.Add(new object[] { "UUT Input Lower", t.UUT_InputMinText });
                rT.Rows.Add(new object[] { "UUT Input Upper", t.UUT_InputMaxText });
                rT.Rows.Add(new object[] { "UUT Input Unit", t.UUT_InputUnit });
                rT.Rows.Add(new object[] { "UUT Output Lower", t.UUT_OutputMinText });
                rT.Rows.Add(new object[] { "UUT Output Upper", t.UUT_OutputMaxText });
                rT.Rows.Add(new object[] { "UUT Output Unit", t.UUT_OutputUnit });

                workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFile, "UUT", rT);

                #region Task Data
                // Two tables get one string column per grid column from 1 onward, named COL1..COL4
                // for the designed five columns. Each starts with a header row copied from the
                // current column headers, so the sheets carry the category-specific headings.
                DataTable rT1 = new DataTable();
                DataTable rT2 = new DataTable();
                DataRow taskRow1 = rT1.NewRow();
                DataRow taskRow2 = rT2.NewRow();

                for (int i = 1; i < lstTaskData.Columns.Count; i++)
                {
                    rT1.Columns.Add(string.Format("COL{0}",i), typeof(string));
                    rT2.Columns.Add(string.Format("COL{0}", i), typeof(string));
                }

                for (int i = 1; i < lstTaskData.Columns.Count; i++)
                {
                    taskRow1[i-1] = lstTaskData.Columns[i].Text;
                    taskRow2[i-1] = lstTaskData.Columns[i].Text;
                }

                rT1.Rows.Add(taskRow1);
                rT2.Rows.Add(taskRow2);

                // Rows are read per group, so As Found and As Left readings land on separate
                // sheets; column 0, which is blank in every row, is skipped.
                for (int i = 0; i < lstTaskData.Groups["AsFound"].Items.Count; i++)//AsFound
                {
                    taskRow1 = rT1.NewRow();
                    for (int j =1; j < lstTaskData.Columns.Count; j++)
                    {
                        taskRow1[j - 1] = lstTaskData.Groups["AsFound"].Items[i].SubItems[j].Text;
                    }
                    rT1.Rows.Add(taskRow1);
                }

                for (int i = 0; i < lstTaskData.Groups["AsLeft"].Items.Count; i++)//AsLeft
                {
                    taskRow2 = rT2.NewRow();
                    for (int j = 1; j < lstTaskData.Columns.Count; j++)
                    {
                        taskRow2[j-1] = lstTaskData.Groups["AsLeft"].Items[i].SubItems[j].Text;
                    }
                    rT2.Rows.Add(taskRow2);
                }

                workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFile, "AsFoundData", rT1);
                workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFile, "AsLeftData", rT2);
                #endregion
                DataTable rT3 = new DataTable();
                rT3.Columns.AddRange(new DataColumn[] { 
                                    new DataColumn("Name", typeof(string)),
                                    new DataColumn("Value", typeof(string)) 
                                    });
                rT3.Rows.Add(new object[] { "Model", instrument.Model });
                rT3.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
                rT3.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
                rT3.Rows.Add(new object[] { "Firmware Version", instrument.Version});

                // A failure while writing the Reference sheet is caught and dropped, and the
                // export continues without it.
                try
                {
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFile, "Reference", rT3);
                }
                catch
                {

                }

                DataTable rT4 = new DataTable();
                rT4.Columns.AddRange(new DataColumn[] { 
                                    new DataColumn("AsFoundMaxError", typeof(string)),
                                    new DataColumn("AsFoundMaxHysteresis", typeof(string)),
                                    new DataColumn("AsFoundZeroError", typeof(string)), 
                                    new DataColumn("AsFoundSpanError", typeof(string)), 
                                    new DataColumn("AsLeftMaxError", typeof(string)),
                                    new DataColumn("AsLeftMaxHysteresis", typeof(string)),
                                    new DataColumn("AsLeftZeroError", typeof(string)), 
                                    new DataColumn("AsLeftSpanError", typeof(string))});
                // AsReport gets two rows, the eight titles and then the eight values, ordered max
                // error, hysteresis, zero, span for As Found and then for As Left. For switch
                // tasks these carry the remapped meanings set by LoadTask.
                rT4.Rows.Add(new object[] { 
                            lblAsFoundMaxErrorTitle.Text,
                            lblAsFoundMaxHysteresisTitle.Text,
                            lblAsFoundZeroErrorTitle.Text, 
                            lblAsFoundSpanErrorTitle.Text, 
                            lblAsLeftMaxErrorTitle.Text,
                            lblAsLeftMaxHysteresisTitle.Text,
                            lblAsLeftZeroErrorTitle.Text,
                            lblAsLeftSpanErrorTitle.Text});
                rT4.Rows.Add(new object[] { 
                            lblAsFoundMaxError.Text,
                            lblAsFoundMaxHysteresis.Text,
                            lblAsFoundZeroError.Text,
                            lblAsFoundSpanError.Text,
                            lblAsLeftMaxError.Text,
                            lblAsLeftMaxHysteresis.Text,
                            lblAsLeftZeroError.Text,
                            lblAsLeftSpanError.Text });
               
                workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFile, "AsReport", rT4);
                   
                // 强制公式重算
                ADOExcelCreater.FormulaEvaluator(workbook);
               
              
                ADOExcelCreater.WriteToExcelOrPDF(workbook, dialog.FileName);
             
                try
                {
                    // Opens the written file with the program associated with its extension. Any
                    // exception from the launch, such as there being no associated program, is
                    // ignored.
                    System.Diagnostics.Process.Start(dialog.FileName);
                }
                catch
                {
                }
               
            }
        }
        #endregion

        #region  "Snapshot的抓取、删除、浏览、导出等" 代码处理的函数
        /// <summary>
        /// Unlike the task refresh, this clears the list before the count is read, shows no message
        /// when the count read fails, and stops at the first snapshot that fails to read instead of
        /// offering a retry.
        /// </summary>
        private void btnSnapshotRefresh_Click(object sender, EventArgs e)
        {
            tabPanelSnapshot.Enabled = tabTask.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            lstSnapshot.Items.Clear();

            // 开始刷新
            iDPC dpc = instrument as iDPC;
            int count = 0;

            if (dpc.GetSnapshotCount(out count))
            {
                for (int i = 0; i < count; i++)
                {
                    Snapshot snap = new Snapshot();

                    if (dpc.GetSnapshot(i, out snap))
                    {
                        // Cells are: blank, 1-based position, name, time, the dc24V text,
                        // measurement, value with unit, source, and value with unit. The unit is
                        // left out when the value equals Snapshot.OVERFLOW, so an overflow shows
                        // the marker followed by a single space.
                        ListViewItem lvItem = new ListViewItem(new string[] {
                    		string.Empty,
                    		(i + 1).ToString(),
                    		snap.Name,
                     		snap.Time,
                            snap.dc24V,
                            snap.Measure,
                            string.Format("{0} {1}", snap.MeasureValue, snap.MeasureValue.Equals(Snapshot.OVERFLOW) ? string.Empty : snap.MeasureUnit),
                            snap.Source,
                            string.Format("{0} {1}", snap.SourceValue, snap.SourceValue.Equals(Snapshot.OVERFLOW) ? string.Empty : snap.SourceUnit)
                        });

                        // Rows alternate white and light cyan by device position: even positions
                        // are white.
                        lvItem.BackColor = ((i % 2) == 0) ? Color.White : Color.LightCyan;

                        this.lstSnapshot.Items.Add(lvItem);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // The list is focused before the first item is selected.
            lstSnapshot.Select();

            if (lstSnapshot.Items.Count > 0)
            {
                lstSnapshot.Items[0].Selected = true;
            }

            tabPanelSnapshot.Enabled = tabTask.Enabled = true;
            this.Cursor = Cursors.Default;
        }
        private void btnSnapshotDelete_Click(object sender, EventArgs e)
        {
            if (lstSnapshot.SelectedItems.Count > 0)
            {
                iDPC dpc = instrument as iDPC;
                // Snapshots are deleted by list position. The refresh adds them in device order
                // and stops at the first failed read, so list position i holds device snapshot i.
                int index = lstSnapshot.SelectedIndices[0];

                if (dpc.DeleteSnapshot(index))
                {
                    lstSnapshot.Items.RemoveAt(index);

                    for (int i = 0; i < lstSnapshot.Items.Count; i++)
                    {
                        // Display numbers are rewritten as 1..n after the removal.
                        lstSnapshot.Items[i].SubItems[1].Text = string.Format("{0}", i + 1);
                    }

                    lstSnapshot.Select();

                    // 设置光棒位置
                    if (lstSnapshot.Items.Count > 0)
                    {
                        // The selection stays at the same position, which now holds the following
                        // snapshot; when the last one was removed, the new last item is chosen.
                        // For example, with three items, deleting index 2 leaves two, 2 is not
                        // below 2, so index 1 is selected.
                        if (index < lstSnapshot.Items.Count)
                        {
                            lstSnapshot.Items[index].Selected = true;
                        }
                        else if (index - 1 < lstSnapshot.Items.Count)
                        {
                            lstSnapshot.Items[index - 1].Selected = true;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(iResource.GetString("MSGDeleteSnapshotFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        private void btnSnapshotDeleteALL_Click(object sender, EventArgs e)
        {
            // 弹消息
            if (MessageBox.Show(iResource.GetString("MSGQueryDeleteAllSnapshots"), "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                iDPC dpc = instrument as iDPC;

                // On success the list is emptied and the three buttons are switched off. On
                // failure an error is shown and the list is left as it was.
                if (dpc.DeleteAllSnapshots())
                {
                    lstSnapshot.Items.Clear();
                    btnSnapshotDeleteALL.Enabled = btnSnapshotExport.Enabled = btnSnapshotDelete.Enabled = false;
                }
                else
                {
                    MessageBox.Show(iResource.GetString("MSGDeleteAllSnapshotFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// 导出快照数据事件响应处理代码，触发函数是btnSnapshotExport_Click
        /// </summary>
        private void btnSnapshotExport_Click(object sender, EventArgs e)
        {
            // 弹出保存文件窗口
            SaveFileDialog dialog = new SaveFileDialog();
            // The save dialog opens in the profile's default directory only when that folder
            // exists.
            string DefaultDirectory = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (Directory.Exists(DefaultDirectory))
            {
                dialog.InitialDirectory = DefaultDirectory;
            }
            dialog.Filter = @"*.xls|*.xls|*.pdf|*.pdf"; 
                
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (System.IO.Path.GetExtension(dialog.FileName).Equals(@".pdf"))
                {
                    if (!OfficeHelper.CheckOfficeComponents(true, true))
                        return ;
                }

                // 保存为Excel文件
                string localizationLanguage = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // Same path scheme as the task export, but with the Snapshot.xls template.
                string templateFile = string.Format(@"{0}\{1}\Templates\{2}\Snapshot.xls", Application.StartupPath, localizationLanguage, instrument.GetType().Name);
                IWorkbook workbook = null;
                // The whole list is exported, not only the selected snapshot.
                DataTable __tableSnap = GetDataTable(lstSnapshot);

                workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFile, "SnapshotData", __tableSnap);

                #region 为了Excel导出增加引用表
                DataTable iTab = new DataTable();
                iTab.Columns.AddRange(new DataColumn[] { 
                                    new DataColumn("Name", typeof(string)),
                                    new DataColumn("Value", typeof(string)) });
                iTab.Rows.Add(new object[] { "Model", instrument.Model });
                iTab.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
                iTab.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
                iTab.Rows.Add(new object[] { "Firmware Version", instrument.Version});

                try
                {
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFile, "Reference", iTab);
                }
                catch
                {

                }
                #endregion

                // 强制公式重算
                ADOExcelCreater.FormulaEvaluator(workbook);

                // 输出为Excel文件
                ADOExcelCreater.WriteToExcelOrPDF(workbook, dialog.FileName);

                // 默认采用关联程序打开
                try
                {
                    System.Diagnostics.Process.Start(dialog.FileName);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 将列表数据集合转换成一个数据表对象
        /// </summary>
        /// <param name="list">要转换的列表对象</param>
        /// <returns>返回DataTable数据表对象</returns>
        private System.Data.DataTable GetDataTable(ListView list)
        {
            // Builds one string column per list column from 1 onward, named after the
            // ColumnHeader's Name, and one row per item, so list column j goes to table column
            // j-1. Every item needs as many subitems as the list has columns, and the header names
            // must differ, because DataTable rejects duplicate column names.
            System.Data.DataTable retTable = new System.Data.DataTable();

            for (int i = 1; i < list.Columns.Count; i++)
            {
                retTable.Columns.Add(list.Columns[i].Name, typeof(string));
            }

            for (int i = 0; i < list.Items.Count; i++)
            {
                System.Data.DataRow retRow = retTable.NewRow();

                for (int j = 1; j < list.Columns.Count; j++)
                {
                    retRow[j - 1] = list.Items[i].SubItems[j].Text;
                }

                retTable.Rows.Add(retRow);
            }

            return retTable;
        }
        #endregion

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's component container, which owns contextMenuStrip1, is disposed only
            // on an explicit dispose; the base Form then disposes the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// SetBase walks only this panel's direct children, which are tabPageSwitcher1 and
        /// tabInstrument.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Holds the four TabStripPages and shows the page belonging to the tab selected in
        /// tabInstrument.
        /// </summary>
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabStripPage tabStripPage4;
        private RibbonStyle.TabStripPage tabStripPage3;
        private RibbonStyle.TabStripPage tabStripPage2;
        private RibbonStyle.TabStripPage tabStripPage1;
        /// <summary>
        /// Contains only tabTask and tabSnapshot, linked to tabStripPage1 and tabStripPage2.
        /// </summary>
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabTask;
        private RibbonStyle.Tab tabSnapshot;
        /// <summary>
        /// The ribbon panel with the task buttons; btnTaskRefresh_Click disables it while reading
        /// the device.
        /// </summary>
        private RibbonStyle.TabPanel tabPanelTask;
        private RibbonStyle.TabPanel tabPanel4;
        private RibbonStyle.TabPanel tabPanel1;
        private RibbonStyle.TabPanel tabPanel2;
        /// <summary>
        /// A TabPanel on tabStripPage3 that holds btnUpgradeStop and btnUpgradeGo.
        /// </summary>
        private RibbonStyle.TabPanel lblVersion;
        /// <summary>
        /// The ribbon panel with the snapshot buttons; btnSnapshotRefresh_Click disables it while
        /// reading the device.
        /// </summary>
        private RibbonStyle.TabPanel tabPanelSnapshot;
        private RibbonStyle.RibbonButton btnTaskRefresh;
        private RibbonStyle.RibbonButton btnTaskDelete;
        private RibbonStyle.RibbonButton btnTaskDeleteALL;
        private RibbonStyle.RibbonButton btnSnapshotRefresh;
        private RibbonStyle.RibbonButton btnUpgradeGo;
        private RibbonStyle.RibbonButton btnTaskExport;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.LinkLabel lblFirmwareFile;
        private RibbonStyle.RibbonButton btnUpgradeStop;
        private System.Windows.Forms.TextBox txtUpgradingLog;
        private System.Windows.Forms.Label lblFirmwareVersion;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblFirmwareCreateTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblFirmwareSize;
        private System.Windows.Forms.Label label8;
        private RibbonStyle.RibbonButton btnSnapshotExport;
        private RibbonStyle.RibbonButton btnSnapshotDeleteALL;
        private RibbonStyle.RibbonButton btnSnapshotDelete;
        /// <summary>
        /// Has nine columns: blank, index, name, date-time, loop power, measurement, measure value,
        /// sourcing and source value. lstSnapshot_Resize treats the first five as fixed.
        /// </summary>
        private System.Windows.Forms.ListView lstSnapshot;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader colIndex;
        private System.Windows.Forms.ColumnHeader colSnapName;
        private System.Windows.Forms.ColumnHeader colDatetime;
        private System.Windows.Forms.ColumnHeader colLoopPower;
        private System.Windows.Forms.ColumnHeader colMeasurement;
        private System.Windows.Forms.ColumnHeader colMeasureValue;
        private System.Windows.Forms.ColumnHeader colSourcing;
        private System.Windows.Forms.ColumnHeader colSourceValue;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// Has five columns: blank, display number, identity, date and calibrated tick. Each item's
        /// Tag holds its Task, and its Name holds the device index.
        /// </summary>
        private System.Windows.Forms.ListView lstTask;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox6;
        /// <summary>
        /// Grid of the detail and summary labels. Rows 7 and 8 hold the As Found figures and rows
        /// 10 and 11 the As Left figures, with titles in columns 0 and 2 and values in columns 1
        /// and 3.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label lblTransferFunction;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblTaskEnvironment;
        private System.Windows.Forms.Label lblTolerance;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblTaskOutput;
        private System.Windows.Forms.Label lblTaskOperator;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblTaskInput;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label lblTaskCustomer;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label lblTaskName;
        private System.Windows.Forms.Label lblTaskIdentity;
        /// <summary>
        /// LoadTask rewrites these four titles for each category, and UnLoadTask leaves them as
        /// they are.
        /// </summary>
        private System.Windows.Forms.Label lblAsFoundMaxErrorTitle;
        private System.Windows.Forms.Label lblAsFoundMaxHysteresisTitle;
        private System.Windows.Forms.Label lblAsFoundZeroErrorTitle;
        private System.Windows.Forms.Label lblAsFoundSpanErrorTitle;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label lblAsFoundMaxError;
        private System.Windows.Forms.Label lblAsFoundMaxHysteresis;
        private System.Windows.Forms.Label lblAsFoundZeroError;
        private System.Windows.Forms.Label lblAsFoundSpanError;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblTaskCategory;
        /// <summary>
        /// Column 0 is blank in every row, and LoadTask relabels columns 1 to 4 and adds rows into
        /// the AsFound and AsLeft groups. Column widths are locked by the same handler as lstTask.
        /// </summary>
        private System.Windows.Forms.ListView lstTaskData;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblAsLeftMaxErrorTitle;
        private System.Windows.Forms.Label lblAsLeftMaxHysteresisTitle;
        private System.Windows.Forms.Label lblAsLeftMaxHysteresis;
        private System.Windows.Forms.Label lblAsLeftMaxError;
        private System.Windows.Forms.Label lblAsLeftZeroErrorTitle;
        private System.Windows.Forms.Label lblAsLeftSpanErrorTitle;
        private System.Windows.Forms.Label lblAsLeftSpanError;
        private System.Windows.Forms.Label lblAsLeftZeroError;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// Opens the rename dialog; the chosen name is stored in the profile under the instrument's
        /// serial number.
        /// </summary>
        private RibbonStyle.RibbonButton rbtnCustomName;

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPCInstrument));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lstTask = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblAsLeftSpanError = new System.Windows.Forms.Label();
            this.lblAsFoundSpanError = new System.Windows.Forms.Label();
            this.lblAsLeftZeroError = new System.Windows.Forms.Label();
            this.lblAsFoundZeroError = new System.Windows.Forms.Label();
            this.lblAsFoundSpanErrorTitle = new System.Windows.Forms.Label();
            this.lblAsFoundZeroErrorTitle = new System.Windows.Forms.Label();
            this.lblAsLeftSpanErrorTitle = new System.Windows.Forms.Label();
            this.lblAsLeftZeroErrorTitle = new System.Windows.Forms.Label();
            this.lblAsFoundMaxHysteresisTitle = new System.Windows.Forms.Label();
            this.lblAsFoundMaxErrorTitle = new System.Windows.Forms.Label();
            this.lblAsFoundMaxHysteresis = new System.Windows.Forms.Label();
            this.lblAsFoundMaxError = new System.Windows.Forms.Label();
            this.lblAsLeftMaxHysteresis = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.lblAsLeftMaxError = new System.Windows.Forms.Label();
            this.lblTransferFunction = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblTaskEnvironment = new System.Windows.Forms.Label();
            this.lblAsLeftMaxHysteresisTitle = new System.Windows.Forms.Label();
            this.lblAsLeftMaxErrorTitle = new System.Windows.Forms.Label();
            this.lblTolerance = new System.Windows.Forms.Label();
            this.lblTaskOutput = new System.Windows.Forms.Label();
            this.lblTaskInput = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.lblTaskIdentity = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.lblTaskOperator = new System.Windows.Forms.Label();
            this.lblTaskCustomer = new System.Windows.Forms.Label();
            this.lblTaskName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTaskCategory = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.lstTaskData = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.tabPanelTask = new RibbonStyle.TabPanel();
            this.rbtnCustomName = new RibbonStyle.RibbonButton();
            this.btnTaskExport = new RibbonStyle.RibbonButton();
            this.btnTaskDeleteALL = new RibbonStyle.RibbonButton();
            this.btnTaskDelete = new RibbonStyle.RibbonButton();
            this.btnTaskRefresh = new RibbonStyle.RibbonButton();
            this.tabStripPage2 = new RibbonStyle.TabStripPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lstSnapshot = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.colIndex = new System.Windows.Forms.ColumnHeader();
            this.colSnapName = new System.Windows.Forms.ColumnHeader();
            this.colDatetime = new System.Windows.Forms.ColumnHeader();
            this.colLoopPower = new System.Windows.Forms.ColumnHeader();
            this.colMeasurement = new System.Windows.Forms.ColumnHeader();
            this.colMeasureValue = new System.Windows.Forms.ColumnHeader();
            this.colSourcing = new System.Windows.Forms.ColumnHeader();
            this.colSourceValue = new System.Windows.Forms.ColumnHeader();
            this.tabPanelSnapshot = new RibbonStyle.TabPanel();
            this.btnSnapshotExport = new RibbonStyle.RibbonButton();
            this.btnSnapshotDeleteALL = new RibbonStyle.RibbonButton();
            this.btnSnapshotDelete = new RibbonStyle.RibbonButton();
            this.btnSnapshotRefresh = new RibbonStyle.RibbonButton();
            this.tabStripPage3 = new RibbonStyle.TabStripPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtUpgradingLog = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblFirmwareFile = new System.Windows.Forms.LinkLabel();
            this.lblFirmwareSize = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblFirmwareCreateTime = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblFirmwareVersion = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblVersion = new RibbonStyle.TabPanel();
            this.btnUpgradeStop = new RibbonStyle.RibbonButton();
            this.btnUpgradeGo = new RibbonStyle.RibbonButton();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabTask = new RibbonStyle.Tab();
            this.tabSnapshot = new RibbonStyle.Tab();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabPanelTask.SuspendLayout();
            this.tabStripPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPanelSnapshot.SuspendLayout();
            this.tabStripPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.lblVersion.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabPageSwitcher1);
            this.panel1.Controls.Add(this.tabInstrument);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tabPageSwitcher1
            // 
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage2);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage3);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage4);
            resources.ApplyResources(this.tabPageSwitcher1, "tabPageSwitcher1");
            this.tabPageSwitcher1.Name = "tabPageSwitcher1";
            this.tabPageSwitcher1.SelectedTabStripPage = this.tabStripPage1;
            this.tabPageSwitcher1.TabStrip = this.tabInstrument;
            // 
            // tabStripPage1
            // 
            this.tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage1.Caption = "";
            this.tabStripPage1.Controls.Add(this.groupBox4);
            this.tabStripPage1.Controls.Add(this.tabPanelTask);
            resources.ApplyResources(this.tabStripPage1, "tabStripPage1");
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = 255;
            this.tabStripPage1.Speed = 8;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.lstTask);
            this.groupBox4.Controls.Add(this.panel2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // lstTask
            // 
            resources.ApplyResources(this.lstTask, "lstTask");
            this.lstTask.AutoArrange = false;
            this.lstTask.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.lstTask.FullRowSelect = true;
            this.lstTask.GridLines = true;
            this.lstTask.HideSelection = false;
            this.lstTask.MultiSelect = false;
            this.lstTask.Name = "lstTask";
            this.lstTask.UseCompatibleStateImageBehavior = false;
            this.lstTask.View = System.Windows.Forms.View.Details;
            this.lstTask.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstTask_ColumnWidthChanging);
            this.lstTask.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstTask_ItemSelectionChanged);
            this.lstTask.SelectedIndexChanged += new System.EventHandler(this.lstTask_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.groupBox6);
            this.panel2.Controls.Add(this.groupBox7);
            this.panel2.Name = "panel2";
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Controls.Add(this.tableLayoutPanel1);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftSpanError, 3, 11);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundSpanError, 3, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftZeroError, 3, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundZeroError, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundSpanErrorTitle, 2, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundZeroErrorTitle, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftSpanErrorTitle, 2, 11);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftZeroErrorTitle, 2, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundMaxHysteresisTitle, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundMaxErrorTitle, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundMaxHysteresis, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundMaxError, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftMaxHysteresis, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.label20, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftMaxError, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblTransferFunction, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskEnvironment, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftMaxHysteresisTitle, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftMaxErrorTitle, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblTolerance, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskOutput, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskInput, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label16, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label17, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label18, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.label19, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskIdentity, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label12, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label24, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskOperator, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskCustomer, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskName, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskCategory, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lblAsLeftSpanError
            // 
            resources.ApplyResources(this.lblAsLeftSpanError, "lblAsLeftSpanError");
            this.lblAsLeftSpanError.Name = "lblAsLeftSpanError";
            // 
            // lblAsFoundSpanError
            // 
            resources.ApplyResources(this.lblAsFoundSpanError, "lblAsFoundSpanError");
            this.lblAsFoundSpanError.Name = "lblAsFoundSpanError";
            // 
            // lblAsLeftZeroError
            // 
            resources.ApplyResources(this.lblAsLeftZeroError, "lblAsLeftZeroError");
            this.lblAsLeftZeroError.Name = "lblAsLeftZeroError";
            // 
            // lblAsFoundZeroError
            // 
            resources.ApplyResources(this.lblAsFoundZeroError, "lblAsFoundZeroError");
            this.lblAsFoundZeroError.Name = "lblAsFoundZeroError";
            // 
            // lblAsFoundSpanErrorTitle
            // 
            resources.ApplyResources(this.lblAsFoundSpanErrorTitle, "lblAsFoundSpanErrorTitle");
            this.lblAsFoundSpanErrorTitle.Name = "lblAsFoundSpanErrorTitle";
            // 
            // lblAsFoundZeroErrorTitle
            // 
            resources.ApplyResources(this.lblAsFoundZeroErrorTitle, "lblAsFoundZeroErrorTitle");
            this.lblAsFoundZeroErrorTitle.Name = "lblAsFoundZeroErrorTitle";
            // 
            // lblAsLeftSpanErrorTitle
            // 
            resources.ApplyResources(this.lblAsLeftSpanErrorTitle, "lblAsLeftSpanErrorTitle");
            this.lblAsLeftSpanErrorTitle.Name = "lblAsLeftSpanErrorTitle";
            // 
            // lblAsLeftZeroErrorTitle
            // 
            resources.ApplyResources(this.lblAsLeftZeroErrorTitle, "lblAsLeftZeroErrorTitle");
            this.lblAsLeftZeroErrorTitle.Name = "lblAsLeftZeroErrorTitle";
            // 
            // lblAsFoundMaxHysteresisTitle
            // 
            resources.ApplyResources(this.lblAsFoundMaxHysteresisTitle, "lblAsFoundMaxHysteresisTitle");
            this.lblAsFoundMaxHysteresisTitle.Name = "lblAsFoundMaxHysteresisTitle";
            // 
            // lblAsFoundMaxErrorTitle
            // 
            resources.ApplyResources(this.lblAsFoundMaxErrorTitle, "lblAsFoundMaxErrorTitle");
            this.lblAsFoundMaxErrorTitle.Name = "lblAsFoundMaxErrorTitle";
            // 
            // lblAsFoundMaxHysteresis
            // 
            resources.ApplyResources(this.lblAsFoundMaxHysteresis, "lblAsFoundMaxHysteresis");
            this.lblAsFoundMaxHysteresis.Name = "lblAsFoundMaxHysteresis";
            // 
            // lblAsFoundMaxError
            // 
            resources.ApplyResources(this.lblAsFoundMaxError, "lblAsFoundMaxError");
            this.lblAsFoundMaxError.Name = "lblAsFoundMaxError";
            // 
            // lblAsLeftMaxHysteresis
            // 
            resources.ApplyResources(this.lblAsLeftMaxHysteresis, "lblAsLeftMaxHysteresis");
            this.lblAsLeftMaxHysteresis.Name = "lblAsLeftMaxHysteresis";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // lblAsLeftMaxError
            // 
            resources.ApplyResources(this.lblAsLeftMaxError, "lblAsLeftMaxError");
            this.lblAsLeftMaxError.Name = "lblAsLeftMaxError";
            // 
            // lblTransferFunction
            // 
            resources.ApplyResources(this.lblTransferFunction, "lblTransferFunction");
            this.lblTransferFunction.Name = "lblTransferFunction";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // lblTaskEnvironment
            // 
            resources.ApplyResources(this.lblTaskEnvironment, "lblTaskEnvironment");
            this.lblTaskEnvironment.Name = "lblTaskEnvironment";
            // 
            // lblAsLeftMaxHysteresisTitle
            // 
            resources.ApplyResources(this.lblAsLeftMaxHysteresisTitle, "lblAsLeftMaxHysteresisTitle");
            this.lblAsLeftMaxHysteresisTitle.Name = "lblAsLeftMaxHysteresisTitle";
            // 
            // lblAsLeftMaxErrorTitle
            // 
            resources.ApplyResources(this.lblAsLeftMaxErrorTitle, "lblAsLeftMaxErrorTitle");
            this.lblAsLeftMaxErrorTitle.Name = "lblAsLeftMaxErrorTitle";
            // 
            // lblTolerance
            // 
            resources.ApplyResources(this.lblTolerance, "lblTolerance");
            this.lblTolerance.Name = "lblTolerance";
            // 
            // lblTaskOutput
            // 
            resources.ApplyResources(this.lblTaskOutput, "lblTaskOutput");
            this.lblTaskOutput.Name = "lblTaskOutput";
            // 
            // lblTaskInput
            // 
            resources.ApplyResources(this.lblTaskInput, "lblTaskInput");
            this.lblTaskInput.Name = "lblTaskInput";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.SetColumnSpan(this.label2, 4);
            this.label2.Name = "label2";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // lblTaskIdentity
            // 
            resources.ApplyResources(this.lblTaskIdentity, "lblTaskIdentity");
            this.lblTaskIdentity.Name = "lblTaskIdentity";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.SetColumnSpan(this.label24, 4);
            this.label24.Name = "label24";
            // 
            // lblTaskOperator
            // 
            resources.ApplyResources(this.lblTaskOperator, "lblTaskOperator");
            this.lblTaskOperator.Name = "lblTaskOperator";
            // 
            // lblTaskCustomer
            // 
            resources.ApplyResources(this.lblTaskCustomer, "lblTaskCustomer");
            this.lblTaskCustomer.Name = "lblTaskCustomer";
            // 
            // lblTaskName
            // 
            resources.ApplyResources(this.lblTaskName, "lblTaskName");
            this.lblTaskName.Name = "lblTaskName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblTaskCategory
            // 
            resources.ApplyResources(this.lblTaskCategory, "lblTaskCategory");
            this.lblTaskCategory.Name = "lblTaskCategory";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.SetColumnSpan(this.label11, 4);
            this.label11.Name = "label11";
            // 
            // groupBox7
            // 
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Controls.Add(this.lstTaskData);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // lstTaskData
            // 
            this.lstTaskData.AutoArrange = false;
            this.lstTaskData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader9,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16});
            resources.ApplyResources(this.lstTaskData, "lstTaskData");
            this.lstTaskData.GridLines = true;
            this.lstTaskData.MultiSelect = false;
            this.lstTaskData.Name = "lstTaskData";
            this.lstTaskData.UseCompatibleStateImageBehavior = false;
            this.lstTaskData.View = System.Windows.Forms.View.Details;
            this.lstTaskData.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstTask_ColumnWidthChanging);
            this.lstTaskData.Resize += new System.EventHandler(this.lstTaskAsFound_Resize);
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // columnHeader9
            // 
            resources.ApplyResources(this.columnHeader9, "columnHeader9");
            // 
            // columnHeader14
            // 
            resources.ApplyResources(this.columnHeader14, "columnHeader14");
            // 
            // columnHeader15
            // 
            resources.ApplyResources(this.columnHeader15, "columnHeader15");
            // 
            // columnHeader16
            // 
            resources.ApplyResources(this.columnHeader16, "columnHeader16");
            // 
            // tabPanelTask
            // 
            this.tabPanelTask.BackColor = System.Drawing.Color.Transparent;
            this.tabPanelTask.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelTask.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelTask.Caption = "";
            this.tabPanelTask.Controls.Add(this.rbtnCustomName);
            this.tabPanelTask.Controls.Add(this.btnTaskExport);
            this.tabPanelTask.Controls.Add(this.btnTaskDeleteALL);
            this.tabPanelTask.Controls.Add(this.btnTaskDelete);
            this.tabPanelTask.Controls.Add(this.btnTaskRefresh);
            resources.ApplyResources(this.tabPanelTask, "tabPanelTask");
            this.tabPanelTask.Name = "tabPanelTask";
            this.tabPanelTask.Opacity = 255;
            this.tabPanelTask.Speed = 1;
            // 
            // rbtnCustomName
            // 
            this.rbtnCustomName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.rbtnCustomName, "rbtnCustomName");
            this.rbtnCustomName.filename = null;
            this.rbtnCustomName.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomName.FlatAppearance.BorderSize = 0;
            this.rbtnCustomName.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomName.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomName.folder = null;
            this.rbtnCustomName.Image = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomName.img = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomName.img_back = null;
            this.rbtnCustomName.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rbtnCustomName.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rbtnCustomName.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.rbtnCustomName.InfoComment = "";
            this.rbtnCustomName.InfoImage = "";
            this.rbtnCustomName.InfoTitle = "";
            this.rbtnCustomName.Name = "rbtnCustomName";
            this.rbtnCustomName.UseVisualStyleBackColor = true;
            this.rbtnCustomName.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // btnTaskExport
            // 
            this.btnTaskExport.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskExport, "btnTaskExport");
            this.btnTaskExport.filename = null;
            this.btnTaskExport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExport.FlatAppearance.BorderSize = 0;
            this.btnTaskExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExport.folder = null;
            this.btnTaskExport.img = ((System.Drawing.Image)(resources.GetObject("btnTaskExport.img")));
            this.btnTaskExport.img_back = null;
            this.btnTaskExport.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskExport.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskExport.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskExport.InfoComment = "Watch the last and critical error logs";
            this.btnTaskExport.InfoImage = "";
            this.btnTaskExport.InfoTitle = "Log Window";
            this.btnTaskExport.Name = "btnTaskExport";
            this.btnTaskExport.UseVisualStyleBackColor = true;
            this.btnTaskExport.Click += new System.EventHandler(this.btnTaskExport_Click);
            // 
            // btnTaskDeleteALL
            // 
            this.btnTaskDeleteALL.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskDeleteALL, "btnTaskDeleteALL");
            this.btnTaskDeleteALL.filename = null;
            this.btnTaskDeleteALL.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDeleteALL.FlatAppearance.BorderSize = 0;
            this.btnTaskDeleteALL.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDeleteALL.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDeleteALL.folder = null;
            this.btnTaskDeleteALL.img = ((System.Drawing.Image)(resources.GetObject("btnTaskDeleteALL.img")));
            this.btnTaskDeleteALL.img_back = null;
            this.btnTaskDeleteALL.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskDeleteALL.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskDeleteALL.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskDeleteALL.InfoComment = "Watch the last and critical error logs";
            this.btnTaskDeleteALL.InfoImage = "";
            this.btnTaskDeleteALL.InfoTitle = "Log Window";
            this.btnTaskDeleteALL.Name = "btnTaskDeleteALL";
            this.btnTaskDeleteALL.Tag = "Load";
            this.btnTaskDeleteALL.UseVisualStyleBackColor = true;
            this.btnTaskDeleteALL.Click += new System.EventHandler(this.btnTaskDeleteALL_Click);
            // 
            // btnTaskDelete
            // 
            this.btnTaskDelete.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskDelete, "btnTaskDelete");
            this.btnTaskDelete.filename = null;
            this.btnTaskDelete.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDelete.FlatAppearance.BorderSize = 0;
            this.btnTaskDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDelete.folder = null;
            this.btnTaskDelete.img = ((System.Drawing.Image)(resources.GetObject("btnTaskDelete.img")));
            this.btnTaskDelete.img_back = null;
            this.btnTaskDelete.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskDelete.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskDelete.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskDelete.InfoComment = "Watch the last and critical error logs";
            this.btnTaskDelete.InfoImage = "";
            this.btnTaskDelete.InfoTitle = "Log Window";
            this.btnTaskDelete.Name = "btnTaskDelete";
            this.btnTaskDelete.UseVisualStyleBackColor = true;
            this.btnTaskDelete.Click += new System.EventHandler(this.btnTaskDelete_Click);
            // 
            // btnTaskRefresh
            // 
            this.btnTaskRefresh.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskRefresh, "btnTaskRefresh");
            this.btnTaskRefresh.filename = null;
            this.btnTaskRefresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskRefresh.FlatAppearance.BorderSize = 0;
            this.btnTaskRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskRefresh.folder = null;
            this.btnTaskRefresh.img = ((System.Drawing.Image)(resources.GetObject("btnTaskRefresh.img")));
            this.btnTaskRefresh.img_back = null;
            this.btnTaskRefresh.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskRefresh.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskRefresh.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskRefresh.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnTaskRefresh.InfoImage = "diagram.png";
            this.btnTaskRefresh.InfoTitle = "Set the main parameters";
            this.btnTaskRefresh.Name = "btnTaskRefresh";
            this.btnTaskRefresh.UseVisualStyleBackColor = true;
            this.btnTaskRefresh.Click += new System.EventHandler(this.btnTaskRefresh_Click);
            // 
            // tabStripPage2
            // 
            this.tabStripPage2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabStripPage2.Caption = "";
            this.tabStripPage2.Controls.Add(this.groupBox1);
            this.tabStripPage2.Controls.Add(this.tabPanelSnapshot);
            resources.ApplyResources(this.tabStripPage2, "tabStripPage2");
            this.tabStripPage2.Name = "tabStripPage2";
            this.tabStripPage2.Opacity = 255;
            this.tabStripPage2.Speed = 8;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.lstSnapshot);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lstSnapshot
            // 
            this.lstSnapshot.AutoArrange = false;
            this.lstSnapshot.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.colIndex,
            this.colSnapName,
            this.colDatetime,
            this.colLoopPower,
            this.colMeasurement,
            this.colMeasureValue,
            this.colSourcing,
            this.colSourceValue});
            resources.ApplyResources(this.lstSnapshot, "lstSnapshot");
            this.lstSnapshot.FullRowSelect = true;
            this.lstSnapshot.GridLines = true;
            this.lstSnapshot.HideSelection = false;
            this.lstSnapshot.MultiSelect = false;
            this.lstSnapshot.Name = "lstSnapshot";
            this.lstSnapshot.UseCompatibleStateImageBehavior = false;
            this.lstSnapshot.View = System.Windows.Forms.View.Details;
            this.lstSnapshot.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstSnapshot_ColumnWidthChanging);
            this.lstSnapshot.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstSnapshot_ItemSelectionChanged);
            this.lstSnapshot.Resize += new System.EventHandler(this.lstSnapshot_Resize);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // colIndex
            // 
            resources.ApplyResources(this.colIndex, "colIndex");
            // 
            // colSnapName
            // 
            resources.ApplyResources(this.colSnapName, "colSnapName");
            // 
            // colDatetime
            // 
            resources.ApplyResources(this.colDatetime, "colDatetime");
            // 
            // colLoopPower
            // 
            resources.ApplyResources(this.colLoopPower, "colLoopPower");
            // 
            // colMeasurement
            // 
            resources.ApplyResources(this.colMeasurement, "colMeasurement");
            // 
            // colMeasureValue
            // 
            resources.ApplyResources(this.colMeasureValue, "colMeasureValue");
            // 
            // colSourcing
            // 
            resources.ApplyResources(this.colSourcing, "colSourcing");
            // 
            // colSourceValue
            // 
            resources.ApplyResources(this.colSourceValue, "colSourceValue");
            // 
            // tabPanelSnapshot
            // 
            this.tabPanelSnapshot.BackColor = System.Drawing.Color.Transparent;
            this.tabPanelSnapshot.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelSnapshot.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelSnapshot.Caption = "";
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotExport);
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotDeleteALL);
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotDelete);
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotRefresh);
            resources.ApplyResources(this.tabPanelSnapshot, "tabPanelSnapshot");
            this.tabPanelSnapshot.Name = "tabPanelSnapshot";
            this.tabPanelSnapshot.Opacity = 255;
            this.tabPanelSnapshot.Speed = 1;
            // 
            // btnSnapshotExport
            // 
            this.btnSnapshotExport.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSnapshotExport, "btnSnapshotExport");
            this.btnSnapshotExport.filename = null;
            this.btnSnapshotExport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotExport.FlatAppearance.BorderSize = 0;
            this.btnSnapshotExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotExport.folder = null;
            this.btnSnapshotExport.img = ((System.Drawing.Image)(resources.GetObject("btnSnapshotExport.img")));
            this.btnSnapshotExport.img_back = null;
            this.btnSnapshotExport.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotExport.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotExport.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotExport.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotExport.InfoImage = "";
            this.btnSnapshotExport.InfoTitle = "Log Window";
            this.btnSnapshotExport.Name = "btnSnapshotExport";
            this.btnSnapshotExport.UseVisualStyleBackColor = true;
            this.btnSnapshotExport.Click += new System.EventHandler(this.btnSnapshotExport_Click);
            // 
            // btnSnapshotDeleteALL
            // 
            this.btnSnapshotDeleteALL.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSnapshotDeleteALL, "btnSnapshotDeleteALL");
            this.btnSnapshotDeleteALL.filename = null;
            this.btnSnapshotDeleteALL.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDeleteALL.FlatAppearance.BorderSize = 0;
            this.btnSnapshotDeleteALL.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDeleteALL.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDeleteALL.folder = null;
            this.btnSnapshotDeleteALL.img = ((System.Drawing.Image)(resources.GetObject("btnSnapshotDeleteALL.img")));
            this.btnSnapshotDeleteALL.img_back = null;
            this.btnSnapshotDeleteALL.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotDeleteALL.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotDeleteALL.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotDeleteALL.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotDeleteALL.InfoImage = "";
            this.btnSnapshotDeleteALL.InfoTitle = "Log Window";
            this.btnSnapshotDeleteALL.Name = "btnSnapshotDeleteALL";
            this.btnSnapshotDeleteALL.Tag = "Load";
            this.btnSnapshotDeleteALL.UseVisualStyleBackColor = true;
            this.btnSnapshotDeleteALL.Click += new System.EventHandler(this.btnSnapshotDeleteALL_Click);
            // 
            // btnSnapshotDelete
            // 
            this.btnSnapshotDelete.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSnapshotDelete, "btnSnapshotDelete");
            this.btnSnapshotDelete.filename = null;
            this.btnSnapshotDelete.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDelete.FlatAppearance.BorderSize = 0;
            this.btnSnapshotDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDelete.folder = null;
            this.btnSnapshotDelete.img = ((System.Drawing.Image)(resources.GetObject("btnSnapshotDelete.img")));
            this.btnSnapshotDelete.img_back = null;
            this.btnSnapshotDelete.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotDelete.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotDelete.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotDelete.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotDelete.InfoImage = "";
            this.btnSnapshotDelete.InfoTitle = "Log Window";
            this.btnSnapshotDelete.Name = "btnSnapshotDelete";
            this.btnSnapshotDelete.UseVisualStyleBackColor = true;
            this.btnSnapshotDelete.Click += new System.EventHandler(this.btnSnapshotDelete_Click);
            // 
            // btnSnapshotRefresh
            // 
            this.btnSnapshotRefresh.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSnapshotRefresh, "btnSnapshotRefresh");
            this.btnSnapshotRefresh.filename = null;
            this.btnSnapshotRefresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotRefresh.FlatAppearance.BorderSize = 0;
            this.btnSnapshotRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotRefresh.folder = null;
            this.btnSnapshotRefresh.img = ((System.Drawing.Image)(resources.GetObject("btnSnapshotRefresh.img")));
            this.btnSnapshotRefresh.img_back = null;
            this.btnSnapshotRefresh.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotRefresh.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotRefresh.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotRefresh.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotRefresh.InfoImage = "";
            this.btnSnapshotRefresh.InfoTitle = "Log Window";
            this.btnSnapshotRefresh.Name = "btnSnapshotRefresh";
            this.btnSnapshotRefresh.UseVisualStyleBackColor = true;
            this.btnSnapshotRefresh.Click += new System.EventHandler(this.btnSnapshotRefresh_Click);
            // 
            // tabStripPage3
            // 
            this.tabStripPage3.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage3.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage3.Caption = "";
            this.tabStripPage3.Controls.Add(this.groupBox3);
            this.tabStripPage3.Controls.Add(this.groupBox2);
            this.tabStripPage3.Controls.Add(this.lblVersion);
            resources.ApplyResources(this.tabStripPage3, "tabStripPage3");
            this.tabStripPage3.Name = "tabStripPage3";
            this.tabStripPage3.Opacity = 255;
            this.tabStripPage3.Speed = 8;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.txtUpgradingLog);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // txtUpgradingLog
            // 
            this.txtUpgradingLog.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtUpgradingLog, "txtUpgradingLog");
            this.txtUpgradingLog.Name = "txtUpgradingLog";
            this.txtUpgradingLog.ReadOnly = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.lblFirmwareFile);
            this.groupBox2.Controls.Add(this.lblFirmwareSize);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.lblFirmwareCreateTime);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.lblFirmwareVersion);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lblFirmwareFile
            // 
            resources.ApplyResources(this.lblFirmwareFile, "lblFirmwareFile");
            this.lblFirmwareFile.Name = "lblFirmwareFile";
            // 
            // lblFirmwareSize
            // 
            resources.ApplyResources(this.lblFirmwareSize, "lblFirmwareSize");
            this.lblFirmwareSize.Name = "lblFirmwareSize";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // lblFirmwareCreateTime
            // 
            resources.ApplyResources(this.lblFirmwareCreateTime, "lblFirmwareCreateTime");
            this.lblFirmwareCreateTime.Name = "lblFirmwareCreateTime";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lblFirmwareVersion
            // 
            resources.ApplyResources(this.lblFirmwareVersion, "lblFirmwareVersion");
            this.lblFirmwareVersion.Name = "lblFirmwareVersion";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.lblVersion.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.lblVersion.Caption = "";
            this.lblVersion.Controls.Add(this.btnUpgradeStop);
            this.lblVersion.Controls.Add(this.btnUpgradeGo);
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Opacity = 255;
            this.lblVersion.Speed = 1;
            // 
            // btnUpgradeStop
            // 
            this.btnUpgradeStop.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnUpgradeStop, "btnUpgradeStop");
            this.btnUpgradeStop.filename = null;
            this.btnUpgradeStop.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeStop.FlatAppearance.BorderSize = 0;
            this.btnUpgradeStop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeStop.folder = null;
            this.btnUpgradeStop.img = null;
            this.btnUpgradeStop.img_back = null;
            this.btnUpgradeStop.img_click = null;
            this.btnUpgradeStop.img_on = null;
            this.btnUpgradeStop.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnUpgradeStop.InfoComment = "";
            this.btnUpgradeStop.InfoImage = "";
            this.btnUpgradeStop.InfoTitle = "";
            this.btnUpgradeStop.Name = "btnUpgradeStop";
            this.btnUpgradeStop.UseVisualStyleBackColor = false;
            // 
            // btnUpgradeGo
            // 
            this.btnUpgradeGo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnUpgradeGo, "btnUpgradeGo");
            this.btnUpgradeGo.filename = null;
            this.btnUpgradeGo.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeGo.FlatAppearance.BorderSize = 0;
            this.btnUpgradeGo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeGo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeGo.folder = null;
            this.btnUpgradeGo.img = null;
            this.btnUpgradeGo.img_back = null;
            this.btnUpgradeGo.img_click = null;
            this.btnUpgradeGo.img_on = null;
            this.btnUpgradeGo.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnUpgradeGo.InfoComment = "";
            this.btnUpgradeGo.InfoImage = "";
            this.btnUpgradeGo.InfoTitle = "";
            this.btnUpgradeGo.Name = "btnUpgradeGo";
            this.btnUpgradeGo.UseVisualStyleBackColor = false;
            // 
            // tabStripPage4
            // 
            this.tabStripPage4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage4.Caption = "";
            this.tabStripPage4.Controls.Add(this.tabPanel4);
            this.tabStripPage4.Controls.Add(this.tabPanel1);
            this.tabStripPage4.Controls.Add(this.tabPanel2);
            resources.ApplyResources(this.tabStripPage4, "tabStripPage4");
            this.tabStripPage4.Name = "tabStripPage4";
            this.tabStripPage4.Opacity = 255;
            this.tabStripPage4.Speed = 8;
            // 
            // tabPanel4
            // 
            this.tabPanel4.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel4.Caption = "";
            resources.ApplyResources(this.tabPanel4, "tabPanel4");
            this.tabPanel4.Name = "tabPanel4";
            this.tabPanel4.Opacity = 255;
            this.tabPanel4.Speed = 1;
            // 
            // tabPanel1
            // 
            this.tabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel1.Caption = "";
            resources.ApplyResources(this.tabPanel1, "tabPanel1");
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Opacity = 255;
            this.tabPanel1.Speed = 1;
            // 
            // tabPanel2
            // 
            this.tabPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel2.Caption = "";
            resources.ApplyResources(this.tabPanel2, "tabPanel2");
            this.tabPanel2.Name = "tabPanel2";
            this.tabPanel2.Opacity = 255;
            this.tabPanel2.Speed = 1;
            // 
            // tabInstrument
            // 
            resources.ApplyResources(this.tabInstrument, "tabInstrument");
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabTask,
            this.tabSnapshot});
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = null;
            this.tabInstrument.ShowItemToolTips = false;
            this.tabInstrument.TabOverlap = 0;
            // 
            // tabTask
            // 
            resources.ApplyResources(this.tabTask, "tabTask");
            this.tabTask.Checked = true;
            this.tabTask.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabTask.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            this.tabTask.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabTask.Name = "tabTask";
            this.tabTask.TabStripPage = this.tabStripPage1;
            this.tabTask.Click += new System.EventHandler(this.tab1_Click);
            // 
            // tabSnapshot
            // 
            resources.ApplyResources(this.tabSnapshot, "tabSnapshot");
            this.tabSnapshot.Checked = true;
            this.tabSnapshot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabSnapshot.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            this.tabSnapshot.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabSnapshot.Name = "tabSnapshot";
            this.tabSnapshot.TabStripPage = this.tabStripPage2;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // DPCInstrument
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "dpcInstrument";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.IDPCInstrument_Load);
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.tabPanelTask.ResumeLayout(false);
            this.tabStripPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabPanelSnapshot.ResumeLayout(false);
            this.tabStripPage3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.lblVersion.ResumeLayout(false);
            this.tabStripPage4.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
