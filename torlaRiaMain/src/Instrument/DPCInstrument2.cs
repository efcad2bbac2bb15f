/*
 * Lets a user browse, delete and export the calibration tasks and snapshots stored on one
 * instrument, with every device call going through its iDPCA interface. A task refresh puts each
 * task into lstTask with the task object in the row's Tag. Selecting a row makes LoadTask fill the
 * detail labels and the As Found and As Left grids from that task. Export then copies those
 * labels, grid texts and task fields into a per-culture workbook template and saves it as .xls or
 * .pdf, so a task must be selected and loaded before it is exported. Snapshots have their own
 * refresh, delete and export path, and SetStyle recolours the tab controls under panel1 from one
 * base colour.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Windows.Forms;
using torlaRia.Main.Base;
using torlaRia.Main.Base.ViewObject;
using Selbera.Comm.Common;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.APC2;
using Selbera.Drivers.DriverInstaller;
using Selbera.IO.USB;
using torlaRia.Main.SupportParameter;
using torlaRia.Main.Resource;
using LanguageSelect;
using torlaRia.Excel;
using RibbonStyle;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Each instance serves one instrument for its lifetime. The handlers share three things: the
    /// instrument, the display name and the detail labels that LoadTask fills.
    /// </summary>
    public class DPCInstrument2 : Form
    {
        /// <summary>
        /// Set once in the constructor. Device handlers cast it with 'as iDPCA', so the instrument
        /// must implement iDPCA or those handlers fail on a null reference. Export also uses its
        /// runtime type name to choose a template folder.
        /// </summary>
        private iInstrument instrument = null;
        /// <summary>
        /// Name shown in the title bar. It is the profile's custom name or, if there is none, the
        /// serial number, and rbtnCustomName_Click replaces it and saves it back.
        /// </summary>
        private string gaugeName;    // DPC名称

        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Linked to tabInstrument through its TabStrip property. tabTask points to tabStripPage1
        /// and tabSnapshot to tabStripPage2, while pages 3 and 4 have no tab in the strip.
        /// </summary>
        private TabPageSwitcher tabPageSwitcher1;
        private TabStripPage tabStripPage4;
        private TabStripPage tabStripPage3;
        private TabStripPage tabStripPage2;
        private TabStripPage tabStripPage1;
        /// <summary>
        /// Holds only the task and snapshot tabs. SetBase recolours the strip and each Tab in it.
        /// </summary>
        private TabStrip tabInstrument;
        private Tab tabTask;
        private Tab tabSnapshot;
        /// <summary>
        /// Ribbon panel with the task buttons and the export-all tool strip. It is disabled while
        /// the task list is refreshed.
        /// </summary>
        private TabPanel tabPanelTask;
        private TabPanel tabPanel4;
        private TabPanel tabPanel1;
        private TabPanel tabPanel2;
        /// <summary>
        /// A TabPanel holding the two upgrade buttons on tabStripPage3.
        /// </summary>
        private TabPanel lblVersion;
        /// <summary>
        /// Disabled together with tabTask while snapshots are read from the device.
        /// </summary>
        private TabPanel tabPanelSnapshot;
        private RibbonButton btnTaskRefresh;
        private RibbonButton btnTaskDelete;
        private RibbonButton btnTaskDeleteALL;
        private RibbonButton btnSnapshotRefresh;
        private RibbonButton btnUpgradeGo;
        private RibbonButton btnTaskExport;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Shows the export-all start and end messages. Spring makes it take the free width of the
        /// status strip.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.LinkLabel lblFirmwareFile;
        private RibbonButton btnUpgradeStop;
        private System.Windows.Forms.TextBox txtUpgradingLog;
        private System.Windows.Forms.Label lblFirmwareVersion;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblFirmwareCreateTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblFirmwareSize;
        private System.Windows.Forms.Label label8;
        private RibbonButton btnSnapshotExport;
        private RibbonButton btnSnapshotDeleteALL;
        private RibbonButton btnSnapshotDelete;
        /// <summary>
        /// Nine columns: spacer, index, name, time, loop power, measurement, measured value,
        /// sourcing and source value. The last four share the width left after the first five.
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
        /// Five columns: spacer, 1-based index, UUT id, update date and a mark for calibrated data.
        /// Each row's Tag holds the task object and its Name the device index of that task.
        /// </summary>
        private System.Windows.Forms.ListView lstTask;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox6;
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
        /// Title labels of the As Found summary. LoadTask relabels them per category, and Export
        /// writes their texts as the first row of the AsReport sheet.
        /// </summary>
        private System.Windows.Forms.Label lblAsFoundMaxErrorTitle;
        private System.Windows.Forms.Label lblAsFoundMaxHysteresisTitle;
        private System.Windows.Forms.Label lblAsFoundZeroErrorTitle;
        private System.Windows.Forms.Label lblAsFoundSpanErrorTitle;
        private System.Windows.Forms.GroupBox groupBox7;
        /// <summary>
        /// Value labels of the As Found summary, showing '-----' when a value is missing or the
        /// pass was not calibrated.
        /// </summary>
        private System.Windows.Forms.Label lblAsFoundMaxError;
        private System.Windows.Forms.Label lblAsFoundMaxHysteresis;
        private System.Windows.Forms.Label lblAsFoundZeroError;
        private System.Windows.Forms.Label lblAsFoundSpanError;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblTaskCategory;
        /// <summary>
        /// Five columns with column 0 as a spacer. LoadTask rewrites the texts of columns 1 to 4 to
        /// fit the task category, and Export copies columns 1 to 4 into the AsFoundData sheet.
        /// </summary>
        private System.Windows.Forms.ListView lstTaskDataAsFound;
        private System.Windows.Forms.ColumnHeader colAsFoundNo;
        private System.Windows.Forms.ColumnHeader colAsFoundStandard;
        private System.Windows.Forms.ColumnHeader colAsFoundIndicator;
        private System.Windows.Forms.ColumnHeader colAsFoundError;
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
        private System.Windows.Forms.TabControl tbcAsFound;
        private System.Windows.Forms.TabPage tpAsFound;
        private System.Windows.Forms.TabControl tbcAsLeft;
        private System.Windows.Forms.TabPage tpAsLeft;
        /// <summary>
        /// Laid out like lstTaskDataAsFound and filled by the same rules from the As Left data.
        /// Export sizes both sheets from the As Found column count, so the two grids need the same
        /// columns.
        /// </summary>
        private System.Windows.Forms.ListView lstTaskDataAsLeft;
        private System.Windows.Forms.ColumnHeader colAsLeftNO;
        private System.Windows.Forms.ColumnHeader colAsLeftStandard;
        private System.Windows.Forms.ColumnHeader colAsLeftIndicator;
        private System.Windows.Forms.ColumnHeader colAsLeftError;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private RibbonButton rbtnCustomName;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStrip toolStrip1;
        /// <summary>
        /// Export-all drop-down with Excel and PDF items. It is enabled together with the other
        /// task buttons whenever a task row is selected.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownBtnExportAll;
        private System.Windows.Forms.ToolStripMenuItem excelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem;
        /// <summary>
        /// Owns contextMenuStrip1, the one component created with it in InitializeComponent, and is
        /// disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the controls, applies the default theme and sizes the snapshot columns. Nothing
        /// is read from the device here.
        /// </summary>
        public DPCInstrument2(iInstrument inst)
        {
            // Must come first, because SetStyle walks panel1's controls and the resize call reads
            // lstSnapshot's columns, and both are created here.
            InitializeComponent();
            SetStyle("Azure");

            // Run the column split once by hand because the Resize event does not fire for the
            // initial size before the form is shown.
            lstSnapshot_Resize(lstSnapshot, new EventArgs());
            instrument = inst;
            // Looks up section 'GaugeName' with the serial number as key in the profile file.
            string customName = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            // If no custom name is stored in the profile for this serial number, the serial number
            // is shown.
            this.gaugeName = string.IsNullOrEmpty(customName) ? inst.SerialNumber : customName;
            // For model M100 and name Line-3 the title reads 'M100 (Line-3)'. rbtnCustomName_Click
            // builds the same format.
            this.Text = string.Format("{0} ({1})", inst.Model, this.gaugeName);
        }

        /// <summary>
        /// SelectedIndexChanged also fires when the selection is cleared, and the count check skips
        /// that case. Each item's Tag holds the task that was read from the device.
        /// </summary>
        private void lstTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                // The cast relies on every lstTask item being built in btnTaskRefresh_Click with a
                // TaskCPPI_DPC2 Tag.
                TaskCPPI_DPC2 task = (TaskCPPI_DPC2)(lstTask.SelectedItems[0].Tag);
                // MultiSelect is off in the designer, so index 0 is the only selected item.
                LoadTask(task);
            }
        }

        /// <summary>
        /// 加载校验任务
        /// </summary>
        /// <param name="task"></param>
        private void LoadTask(TaskCPPI_DPC2 task)
        {
            // Clear everything first so that fields a category leaves untouched do not show values
            // from the previously selected task.
            UnLoadTask(); // 清除校验任务显示

            // Text fields are copied as they are. Everything below is formatted from the task's
            // numeric fields and enums.
            lblTaskIdentity.Text = task.TaskCalInfo.UUTID;
            // A two-dimensional lookup indexed by the main and sub instrument types cast to int.
            lblTaskCategory.Text = AsCalCategoryText.Categories[(int)task.TaskCalInfo.InstrumentMainType, (int)task.TaskCalInfo.InstrumentSubType];
            lblTaskName.Text = task.TaskCalInfo.UUTName;
            lblTaskCustomer.Text = task.TaskCalInfo.UUTCustomer;

            // 被检表输入信号
            if (task.TaskCalInfo.UUTType == InstrumentType.FlowVortexmeter)
            {
                // Vortex meters show the input range with the flow custom unit instead of
                // UUTInputUnit. For example, min 0, max 50 and unit U give '(0~50)U'.
                lblTaskInput.Text = string.Format("({0}~{1}){2}",
                    task.TaskCalInfo.UUTInputMin,
                    task.TaskCalInfo.UUTInputMax,
                    task.TaskCalInfo.TaskSpecialParameter.Special_FlowParam.FlowCustomUnit);
            }
            else if (task.TaskCalInfo.UUTType == InstrumentType.FlowTotalizer)
            {
                // Totalizers show the localized word for pulse followed by the pulse frequency,
                // for example '(100Hz)' after it for FlowPulse 100.
                lblTaskInput.Text = string.Format("{0}({1}Hz)", iResource.GetString("Pulse"),
                    task.TaskCalInfo.TaskSpecialParameter.Special_FlowParam.FlowPulse);
            }
            else if (task.TaskCalInfo.UUTType == InstrumentType.LoopSignal)
            {
                // A loop-signal task has no input range to show.
                lblTaskInput.Text = "-----";
            }
            else
            {
                // Every other type uses the input unit, and this format puts spaces around '~',
                // unlike the flow formats above.
                lblTaskInput.Text = string.Format("({0} ~ {1}){2}",
                            task.TaskCalInfo.UUTInputMin,
                            task.TaskCalInfo.UUTInputMax,
                            task.TaskCalInfo.UUTInputUnit);
            }

            // 被检表输出信号
            if (task.TaskCalInfo.OutputAppType == AppType.Value)
            {
                // Value-type outputs are described by category: instant flow as a range in the
                // flow unit, a totalizer by K factor and total, and anything else as dashes.
                if (task.TaskCalInfo.UUTAsCalCategory == AsCalCategory.FLOWINSTANT)
                {
                    lblTaskOutput.Text = string.Format("({0}~{1}){2}",
                                           task.TaskCalInfo.UUTOutputMin,
                                           task.TaskCalInfo.UUTOutputMax,
                                           task.TaskCalInfo.TaskSpecialParameter.Special_FlowParam.FlowCustomUnit);
                }
                else if (task.TaskCalInfo.UUTAsCalCategory == AsCalCategory.FLOWTOTALIZER)
                {
                    // {1} appears twice so the unit follows both numbers. K 0.5, unit U and
                    // UUTOutputMax 1000 give '(K=0.5U/P, Total=1000U)'.
                    lblTaskOutput.Text = string.Format("(K={0}{1}/P, Total={2}{1})",
                                            task.TaskCalInfo.TaskSpecialParameter.Special_FlowParam.FlowK,
                                            task.TaskCalInfo.TaskSpecialParameter.Special_FlowParam.FlowCustomUnit,
                                            task.TaskCalInfo.UUTOutputMax);
                }
                else
                {
                    lblTaskOutput.Text = "-----";
                }
            }
            else if (task.TaskCalInfo.OutputAppType == AppType.PM)
            {
                // PM outputs show the output range with UUTOutputUnit.
                lblTaskOutput.Text = string.Format("({0}~{1}){2}",
                                        task.TaskCalInfo.UUTOutputMin,
                                        task.TaskCalInfo.UUTOutputMax,
                                        task.TaskCalInfo.UUTOutputUnit);
            }
            else
            {
                // For the remaining app types, output number ST shows dashes and any other number
                // shows the output range.
                if (task.TaskCalInfo.UUTOutputAppNumber == AppMEANumber.ST)
                {
                    lblTaskOutput.Text = "-----";
                }
                else
                {
                    lblTaskOutput.Text = string.Format("({0}~{1}){2}",
                                            task.TaskCalInfo.UUTOutputMin,
                                            task.TaskCalInfo.UUTOutputMax,
                                            task.TaskCalInfo.UUTOutputUnit);
                }
            }

            // 被检表精度
            string vFormat = string.Format("F{0}", task.TaskCalInfo.UUTErrorDecimals);
            // Each decimals count becomes a fixed-point format, so 3 gives 'F3' and 1.5 formats as
            // '1.500'. pFormat is used for input-side values, oFormat for output-side values and
            // vFormat, set just above, for errors.
            string pFormat = string.Format("F{0}", task.TaskCalInfo.UUTInputDecimals);
            string oFormat = string.Format("F{0}", task.TaskCalInfo.UUTOutputDecimals);
            // FS error 0.25 with two error decimals shows '0.25%'. The switch branch below
            // replaces this with the value in input units.
            lblTolerance.Text = string.Format("{0}%", task.TaskCalInfo.UUTFSError.ToString(vFormat));

            // 传递函数
            if (task.TaskCalInfo.UUTAsCalCategory == AsCalCategory.TRANSMITTER)
            {
                // Only transmitters have a transfer function, and '{0}' shows the value's default
                // text.
                lblTransferFunction.Text = string.Format("{0}", task.TaskCalInfo.UUTTransferFunc);
            }
            else
            {
                lblTransferFunction.Text = "-----";
            }

            // 校准操作员
            lblTaskOperator.Text = task.TaskCalInfo.TaskOperator;
            // 校准环境
            lblTaskEnvironment.Text = string.Format("{0}℃, {1}%RH",
                task.TaskCalInfo.TaskTemperature, task.TaskCalInfo.TaskHumidity);

            // Clear the rows even when a grid is not calibrated, so an empty grid means no data
            // for that pass.
            lstTaskDataAsFound.Items.Clear();
            lstTaskDataAsLeft.Items.Clear();

            // As Found 与 As Left 校准数据表头
            if (task.TaskCalInfo.UUTAsCalCategory == AsCalCategory.SWITCH)
            {
                // Column 0 is an empty spacer, so the visible headers start at index 1. The switch
                // and totalizer layouts rewrite the header text of both grids together, which
                // keeps them identical.
                lstTaskDataAsFound.Columns[1].Text = 
                    lstTaskDataAsLeft.Columns[1].Text = 
                    string.Format(iResource.GetString("Index"), new object[] { });
                // Switch columns are the set point, reset point and error, all labelled with the
                // input unit.
                lstTaskDataAsFound.Columns[2].Text =
                    lstTaskDataAsLeft.Columns[2].Text =
                    string.Format("{0}({1})", iResource.GetString("Set"), task.TaskCalInfo.UUTInputUnit);
                lstTaskDataAsFound.Columns[3].Text = 
                    lstTaskDataAsLeft.Columns[3].Text = 
                    string.Format("{0}({1})", iResource.GetString("Reset"), task.TaskCalInfo.UUTInputUnit);
                lstTaskDataAsFound.Columns[4].Text =
                    lstTaskDataAsLeft.Columns[4].Text =
                    string.Format("{0}({1})", iResource.GetString("Error"), task.TaskCalInfo.UUTInputUnit);

                // 被检表精度
                lblTolerance.Text = string.Format("{0}{1}", task.TaskCalInfo.UUTFSError.ToString(vFormat), 
                    task.TaskCalInfo.UUTInputUnit);

                // 描述值与结果
                lblAsFoundMaxErrorTitle.Text = 
                    lblAsLeftMaxErrorTitle.Text =
                    iResource.GetString("SetPoint");
                // The four summary rows are relabelled for a switch. The max-error row shows the
                // setpoint, the hysteresis row the max error, the span row the deadband and the
                // zero row the deadband error, matching the values written below.
                lblAsFoundMaxHysteresisTitle.Text = 
                    lblAsLeftMaxHysteresisTitle.Text = 
                    iResource.GetString("MaxError");
                lblAsFoundSpanErrorTitle.Text = 
                    lblAsLeftSpanErrorTitle.Text = 
                    iResource.GetString("Deadband");
                lblAsFoundZeroErrorTitle.Text = 
                    lblAsLeftZeroErrorTitle.Text = 
                    iResource.GetString("DeadbandError");

                // A switch task uses only the first calibration point as its setpoint, and the
                // set, reset and error columns are filled from it.
                float setpoint = task.TaskCalInfo.TaskCalPointList[0];
                // Without an As Found pass, the grid stays empty and the summary values keep the
                // dashes set by UnLoadTask.
                if (task.TaskCalInfo.IsCalibratedAsFound)
                {
                    // UpIndicatorErrorList gets the setpoint. The returned list feeds both the
                    // rows and SwitchMaxIndicatorError below.
                    List<float> indicatorErrors = task.TaskCalData.CalDataAsFound.UpIndicatorErrorList(setpoint);
                    // Switch rows are always three taps. The up, down and error lists must hold at
                    // least three entries, otherwise indexing throws.
                    for (int tap = 0; tap < 3; tap++)
                    {
                        // The up-direction list fills the set column and the down-direction list
                        // fills the reset column.
                        float set = task.TaskCalData.CalDataAsFound.UpProcessOutputPointList[tap];
                        float reset = task.TaskCalData.CalDataAsFound.DownProcessOutputPointList[tap];
                        float err = indicatorErrors[tap];
                        // Row cells are the spacer, the 1-based tap number, then set, reset and
                        // error, each in input decimals or '-----' when NaN.
                        ListViewItem lvi = new ListViewItem(new string[]
                                {
                                    string.Empty, 
                                    string.Format("{0}", tap + 1), 
                                    float.IsNaN(set) ? "-----": set.ToString(pFormat),
                                    float.IsNaN(reset) ? "-----": reset.ToString(pFormat),
                                    float.IsNaN(err) ? "-----" : err.ToString(pFormat),
                                });
                        lstTaskDataAsFound.Items.Add(lvi);
                    }

                    // The setpoint slot shows TaskCalPointList[0] with the input unit, so 2.5 with
                    // one decimal and unit U gives '2.5U'.
                    lblAsFoundMaxError.Text = string.Format("{0}{1}",
                        setpoint.ToString(pFormat), task.TaskCalInfo.UUTInputUnit);
                    // The max error is taken from the error list computed above, not from a new
                    // read of the data.
                    lblAsFoundMaxHysteresis.Text = string.Format("{0}{1}",
                        task.TaskCalData.CalDataAsFound.SwitchMaxIndicatorError(indicatorErrors).
                        ToString(pFormat), task.TaskCalInfo.UUTInputUnit);
                    // Deadband receives the point count, and its value goes into the span slot
                    // relabelled above.
                    lblAsFoundSpanError.Text = string.Format("{0}{1}",
                        task.TaskCalData.CalDataAsFound.Deadband(task.TaskCalInfo.TaskCalPoints).
                        ToString(pFormat), task.TaskCalInfo.UUTInputUnit);
                    // Deadband error is passed the switch options' deadband minimum and maximum,
                    // and its value goes into the zero slot.
                    lblAsFoundZeroError.Text = string.Format("{0}{1}",
                        task.TaskCalData.CalDataAsFound.DeadbandError(task.TaskCalInfo.TaskCalPoints,
                            task.TaskCalInfo.TaskSpecialOption.Special_SwitchOpt.SwitchDeadbandMin,
                            task.TaskCalInfo.TaskSpecialOption.Special_SwitchOpt.SwitchDeadbandMax).
                        ToString(pFormat), task.TaskCalInfo.UUTInputUnit);
                }

                // Builds the same rows and summaries as As Found, from CalDataAsLeft into the As
                // Left grid and labels.
                if (task.TaskCalInfo.IsCalibratedAsLeft)
                {
                    // Recomputed from the As Left data, since the As Found list is scoped to the
                    // block above.
                    List<float> indicatorErrors = task.TaskCalData.CalDataAsLeft.UpIndicatorErrorList(setpoint);
                    for (int tap = 0; tap < 3; tap++)
                    {
                        float set = task.TaskCalData.CalDataAsLeft.UpProcessOutputPointList[tap];
                        float reset = task.TaskCalData.CalDataAsLeft.DownProcessOutputPointList[tap];
                        float err = indicatorErrors[tap];
                        ListViewItem lvi = new ListViewItem(new string[]
                                {
                                    string.Empty, 
                                    string.Format("{0}", tap + 1), 
                                    float.IsNaN(set) ? "-----": set.ToString(pFormat),
                                    float.IsNaN(reset) ? "-----": reset.ToString(pFormat),
                                    float.IsNaN(err) ? "-----" : err.ToString(pFormat),
                                });
                        lstTaskDataAsLeft.Items.Add(lvi);
                    }

                    lblAsLeftMaxError.Text = string.Format("{0}{1}",
                        setpoint.ToString(pFormat), task.TaskCalInfo.UUTInputUnit);
                    lblAsLeftMaxHysteresis.Text = string.Format("{0}{1}",
                        task.TaskCalData.CalDataAsLeft.SwitchMaxIndicatorError(indicatorErrors)
                        .ToString(pFormat), task.TaskCalInfo.UUTInputUnit);
                    lblAsLeftSpanError.Text = string.Format("{0}{1}",
                        task.TaskCalData.CalDataAsLeft.Deadband(task.TaskCalInfo.TaskCalPoints).
                        ToString(pFormat), task.TaskCalInfo.UUTInputUnit);
                    lblAsLeftZeroError.Text = string.Format("{0}{1}",
                        task.TaskCalData.CalDataAsLeft.DeadbandError(task.TaskCalInfo.TaskCalPoints,
                            task.TaskCalInfo.TaskSpecialOption.Special_SwitchOpt.SwitchDeadbandMin,
                            task.TaskCalInfo.TaskSpecialOption.Special_SwitchOpt.SwitchDeadbandMax).
                        ToString(pFormat), task.TaskCalInfo.UUTInputUnit);
                }
            }
                // 流量总积仪
            else if (task.TaskCalInfo.UUTAsCalCategory == AsCalCategory.FLOWTOTALIZER)
            {
                // Totalizer columns are the index, expected total Q(si), indicated total Q(i) and
                // error.
                lstTaskDataAsFound.Columns[1].Text =
                    lstTaskDataAsLeft.Columns[1].Text =
                    string.Format(iResource.GetString("Index"), new object[] { });
                // The format string has no placeholders, so 'Q(si)' is used as written.
                lstTaskDataAsFound.Columns[2].Text =
                    lstTaskDataAsLeft.Columns[2].Text =
                    string.Format("Q(si)", new object[] { });
                lstTaskDataAsFound.Columns[3].Text =
                    lstTaskDataAsLeft.Columns[3].Text =
                    string.Format("Q(i)", new object[] { });
                lstTaskDataAsFound.Columns[4].Text =
                    lstTaskDataAsLeft.Columns[4].Text =
                    string.Format("{0}(Q)", iResource.GetString("Error"));

                // Only the max-error slot is used for totalizers, and the other three titles are
                // set to dashes.
                lblAsFoundMaxErrorTitle.Text =
                    lblAsLeftMaxErrorTitle.Text =
                    iResource.GetString("MaxError");
                lblAsFoundMaxHysteresisTitle.Text =
                   lblAsLeftMaxHysteresisTitle.Text =
                    "-----";
                lblAsFoundSpanErrorTitle.Text =
                    lblAsLeftSpanErrorTitle.Text =
                    "-----";
                lblAsFoundZeroErrorTitle.Text =
                    lblAsLeftZeroErrorTitle.Text = 
                    "-----";

                // Values are set here, not left from UnLoadTask, so both passes read dashes in
                // these slots whether or not they were calibrated.
                lblAsFoundMaxHysteresis.Text = lblAsLeftMaxHysteresis.Text = "-----";
                lblAsFoundSpanError.Text = lblAsLeftSpanError.Text = "-----";
                lblAsFoundZeroError.Text = lblAsLeftZeroError.Text = "-----";

                // Skipped when there is no As Found pass, and the grid then stays empty.
                if (task.TaskCalInfo.IsCalibratedAsFound)
                {
                    List<float> indicatorErrors = task.TaskCalData.CalDataAsFound.UpIndicatorErrorList(task.TaskCalInfo.UUTOutputMax);
                    // Totalizer rows are also always three taps, each compared with UUTOutputMax
                    // as the expected total.
                    for (int tap = 0; tap < 3; tap++)
                    {
                        // Only the up list is read, because totalizer rows have no down reading.
                        float indicator = task.TaskCalData.CalDataAsFound.UpProcessOutputPointList[tap];
                        float err = indicatorErrors[tap];
                        // The expected total uses default number formatting, while the reading and
                        // the error use oFormat.
                        ListViewItem lvi = new ListViewItem(new string[]
                                {
                                    string.Empty, 
                                    string.Format("{0}", tap + 1), 
                                    string.Format("{0}", task.TaskCalInfo.UUTOutputMax), 
                                    float.IsNaN(indicator) ? "-----": indicator.ToString(oFormat),
                                    float.IsNaN(err) ? "-----" : err.ToString(oFormat),
                                });
                        lstTaskDataAsFound.Items.Add(lvi);
                    }

                    // The max error is shown without a unit or percent sign.
                    lblAsFoundMaxError.Text =
                        task.TaskCalData.CalDataAsFound.MaxIndicatorError(indicatorErrors).ToString(oFormat);
                }

                    // Mirrors the As Found block, using CalDataAsLeft.
                    if (task.TaskCalInfo.IsCalibratedAsLeft)
                    {
                        List<float> indicatorErrors = task.TaskCalData.CalDataAsLeft.UpIndicatorErrorList(task.TaskCalInfo.UUTOutputMax);
                        for (int tap = 0; tap < 3; tap++)
                        {
                            float indicator = task.TaskCalData.CalDataAsLeft.UpProcessOutputPointList[tap];
                            float err = indicatorErrors[tap];
                            ListViewItem lvi = new ListViewItem(new string[]
                                {
                                    string.Empty, 
                                    string.Format("{0}", tap + 1), 
                                    string.Format("{0}", task.TaskCalInfo.UUTOutputMax), 
                                    float.IsNaN(indicator) ? "-----": indicator.ToString(oFormat),
                                    float.IsNaN(err) ? "-----" : err.ToString(oFormat),
                                });
                            lstTaskDataAsLeft.Items.Add(lvi);
                        }

                        lblAsLeftMaxError.Text =
                            task.TaskCalData.CalDataAsLeft.MaxIndicatorError(indicatorErrors).ToString(oFormat);
                    }
            }
                    // 常规仪表跟校
            else
            {
                // General instruments show the index, the standard value in the input unit, the
                // indicator value in the output unit and the error in percent.
                lstTaskDataAsFound.Columns[1].Text =
                    lstTaskDataAsLeft.Columns[1].Text =
                    string.Format(iResource.GetString("Index"), new object[] { });
                lstTaskDataAsFound.Columns[2].Text =
                    lstTaskDataAsLeft.Columns[2].Text =
                    string.Format("{0} ({1})", iResource.GetString("TaskHeader_Standard"), task.TaskCalInfo.UUTInputUnit); //"标准表数值"
                lstTaskDataAsFound.Columns[3].Text =
                    lstTaskDataAsLeft.Columns[3].Text =
                    string.Format("{0} ({1})", iResource.GetString("TaskHeader_Indicator"), task.TaskCalInfo.UUTOutputUnit); //"被检表数值"
                lstTaskDataAsFound.Columns[4].Text =
                    lstTaskDataAsLeft.Columns[4].Text =
                    string.Format("{0}(%)", iResource.GetString("Error"));

                // All four summary rows are used: max error, max hysteresis, span error and zero
                // error.
                lblAsFoundMaxErrorTitle.Text =
                    lblAsLeftMaxErrorTitle.Text =
                    iResource.GetString("MaxError");
                lblAsFoundMaxHysteresisTitle.Text =
                   lblAsLeftMaxHysteresisTitle.Text =
                    iResource.GetString("MaxHysteresis");
                lblAsFoundSpanErrorTitle.Text =
                    lblAsLeftSpanErrorTitle.Text =
                    iResource.GetString("SpanError");
                lblAsFoundZeroErrorTitle.Text =
                    lblAsLeftZeroErrorTitle.Text =
                    iResource.GetString("ZeroError");

                // Index of the last upscale point. Dissymmetric mode rounds up and the other mode
                // halves: for 9 points that gives 5 and 4, for 10 points 5 and 5.
                // TaskCalPointList[middle - 1] is then compared with the top of the input range.
                int middle = task.TaskCalInfo.TaskPointMode == TaskCalPointMode.Dissymmetric ? ((task.TaskCalInfo.TaskCalPoints + 1) / 2) : (task.TaskCalInfo.TaskCalPoints / 2);

                // The rows and summaries below run only for a calibrated As Found pass.
                if (task.TaskCalInfo.IsCalibratedAsFound)
                {
                    // Errors are percent values computed from the point mode, point count, point
                    // list, expected outputs and both spans. For input 0..100 and output 4..20 the
                    // spans passed are 100 and 16.
                    List<float> indicatorErrors = task.TaskCalData.CalDataAsFound.IndicatorErrorPercentList(
                        task.TaskCalInfo.TaskPointMode, task.TaskCalInfo.TaskCalPoints,
                        task.TaskCalInfo.TaskCalPointList, task.TaskCalInfo.TaskCalPointExpectList, task.TaskCalInfo.UUTInputMax - task.TaskCalInfo.UUTInputMin,
                        task.TaskCalInfo.UUTOutputMax - task.TaskCalInfo.UUTOutputMin);
                    // Builds one row per calibration point. The standard, indicator and error
                    // lists must each hold at least TaskCalPoints entries.
                    for (int tap = 0; tap < task.TaskCalInfo.TaskCalPoints; tap++)
                    {
                        // StandardList and IndicatorList are called anew for every row and indexed
                        // by tap.
                        float standard = task.TaskCalData.CalDataAsFound.StandardList(task.TaskCalInfo.TaskPointMode,
                            task.TaskCalInfo.TaskCalPoints)[tap];
                        float indicate = task.TaskCalData.CalDataAsFound.IndicatorList(task.TaskCalInfo.TaskPointMode,
                            task.TaskCalInfo.TaskCalPoints)[tap];
                        float err = indicatorErrors[tap];
                        // Standards use input decimals, indicators output decimals and errors
                        // error decimals.
                        ListViewItem lvi = new ListViewItem(new string[]
                                {
                                    string.Empty, 
                                    string.Format("{0}", tap + 1), 
                                    float.IsNaN(standard) ? "-----": standard.ToString(pFormat),
                                    float.IsNaN(indicate) ? "-----": indicate.ToString(oFormat),
                                    float.IsNaN(err) ? "-----" : err.ToString(vFormat),
                                });
                        lstTaskDataAsFound.Items.Add(lvi);
                    }

                    // The max error comes from the same percent list, with '%' appended.
                    lblAsFoundMaxError.Text = string.Format("{0}{1}", task.TaskCalData.CalDataAsFound.MaxIndicatorErrorPercent(indicatorErrors).ToString(vFormat), "%");
                    // Hysteresis also needs the point mode and count, which are passed with the
                    // error list.
                    lblAsFoundMaxHysteresis.Text = string.Format("{0}{1}", 
                        task.TaskCalData.CalDataAsFound.MaxHysteresisErrorPercent(task.TaskCalInfo.TaskPointMode, task.TaskCalInfo.TaskCalPoints, indicatorErrors).ToString(vFormat), "%");
                    // Span error is shown only when the first point sits at the input minimum and
                    // the last upscale point sits at the input maximum. Any other point layout
                    // gives NaN, which is displayed as "-----".
                    float aspan = task.TaskCalInfo.TaskCalPointList[middle - 1] != task.TaskCalInfo.UUTInputMax ||
                                   task.TaskCalInfo.TaskCalPointList[0] != task.TaskCalInfo.UUTInputMin
                                       ? float.NaN
                                       : task.TaskCalData.CalDataAsFound.MaxSpanError(task.TaskCalInfo.UUTOutputMin,
                                                            task.TaskCalInfo.UUTOutputMax, middle);
                    // A NaN from the rule above prints as dashes. Otherwise 0.1234 with two
                    // decimals prints '0.12%'.
                    lblAsFoundSpanError.Text = float.IsNaN(aspan) ? "-----" : string.Format("{0}{1}", aspan.ToString(vFormat), "%");

                    // Zero error is the error at the first point, and it counts only if that point
                    // equals the input minimum. An empty error list also yields NaN.
                    float azero = task.TaskCalInfo.TaskCalPointList[0] == task.TaskCalInfo.UUTInputMin
                                      ? (indicatorErrors.Count > 0 ? indicatorErrors[0] : float.NaN)
                                      : float.NaN;
                    // Uses the same dash rule, so a first error of -0.05 with two decimals prints
                    // '-0.05%'.
                    lblAsFoundZeroError.Text = float.IsNaN(azero) ? "-----" : string.Format("{0}{1}", azero.ToString(vFormat), "%");
                }

                // The rows and summaries below run only for a calibrated As Left pass.
                if (task.TaskCalInfo.IsCalibratedAsLeft)
                {
                    List<float> indicatorErrors = task.TaskCalData.CalDataAsLeft.IndicatorErrorPercentList(
                        task.TaskCalInfo.TaskPointMode, task.TaskCalInfo.TaskCalPoints,
                        task.TaskCalInfo.TaskCalPointList, task.TaskCalInfo.TaskCalPointExpectList, task.TaskCalInfo.UUTInputMax - task.TaskCalInfo.UUTInputMin,
                        task.TaskCalInfo.UUTOutputMax - task.TaskCalInfo.UUTOutputMin);
                    // As Left rows hold the values as double. The float values widen to double
                    // without loss before the NaN check and formatting.
                    for (int tap = 0; tap < task.TaskCalInfo.TaskCalPoints; tap++)
                    {
                        double standard = task.TaskCalData.CalDataAsLeft.StandardList(task.TaskCalInfo.TaskPointMode,
                            task.TaskCalInfo.TaskCalPoints)[tap];
                        double indicate = task.TaskCalData.CalDataAsLeft.IndicatorList(task.TaskCalInfo.TaskPointMode,
                            task.TaskCalInfo.TaskCalPoints)[tap];
                        double err = indicatorErrors[tap];
                        ListViewItem lvi = new ListViewItem(new string[]
                                {
                                    string.Empty, 
                                    string.Format("{0}", tap + 1), 
                                    double.IsNaN(standard) ? "-----": standard.ToString(pFormat),
                                    double.IsNaN(indicate) ? "-----": indicate.ToString(oFormat),
                                    double.IsNaN(err) ? "-----" : err.ToString(vFormat),
                                });
                        lstTaskDataAsLeft.Items.Add(lvi);
                    }

                    // The max error uses the As Left percent list, formatted like the As Found
                    // value.
                    lblAsLeftMaxError.Text =
                        string.Format("{0}{1}", task.TaskCalData.CalDataAsLeft.MaxIndicatorErrorPercent(indicatorErrors).ToString(vFormat), "%");
                    // Hysteresis is computed with the same mode and count as for As Found.
                    lblAsLeftMaxHysteresis.Text = string.Format("{0}{1}", 
                        task.TaskCalData.CalDataAsLeft.MaxHysteresisErrorPercent(task.TaskCalInfo.TaskPointMode, task.TaskCalInfo.TaskCalPoints, indicatorErrors).ToString(vFormat), "%");
                    // Same rule as for As Found: span error needs the first point at the input
                    // minimum and point middle - 1 at the input maximum.
                    float aspan = task.TaskCalInfo.TaskCalPointList[middle - 1] != task.TaskCalInfo.UUTInputMax ||
                                   task.TaskCalInfo.TaskCalPointList[0] != task.TaskCalInfo.UUTInputMin
                                       ? float.NaN
                                       : task.TaskCalData.CalDataAsLeft.MaxSpanError(task.TaskCalInfo.UUTOutputMin,
                                                            task.TaskCalInfo.UUTOutputMax, middle);
                    // A NaN span prints as dashes, as for As Found.
                    lblAsLeftSpanError.Text = float.IsNaN(aspan) ? "-----" : string.Format("{0}{1}", aspan.ToString(vFormat), "%");

                    // Same rule as for As Found: the first error counts as the zero error only
                    // when the first point is at the input minimum.
                    float azero = task.TaskCalInfo.TaskCalPointList[0] == task.TaskCalInfo.UUTInputMin
                                      ? (indicatorErrors.Count > 0 ? indicatorErrors[0] : float.NaN)
                                      : float.NaN;
                    // A NaN zero error prints as dashes, as for As Found.
                    lblAsLeftZeroError.Text = float.IsNaN(azero) ? "-----" : string.Format("{0}{1}", azero.ToString(vFormat), "%");
                }
            }
        }

        /// <summary>
        /// 清除校验任务显示
        /// </summary>
        private void UnLoadTask()
        {
            // Every detail label gets the same dash placeholder that LoadTask uses for missing
            // values.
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

            // Rows of both grids are removed, and the column headers are reset below.
            lstTaskDataAsFound.Items.Clear();
            lstTaskDataAsLeft.Items.Clear();
            // This resets headers 1..3 to standard, indicator and error, which is one column
            // earlier than LoadTask uses (2..4). LoadTask always rewrites all four headers
            // afterwards.
            lstTaskDataAsFound.Columns[1].Text = lstTaskDataAsLeft.Columns[1].Text = iResource.GetString("TaskHeader_Standard");
            lstTaskDataAsFound.Columns[2].Text = lstTaskDataAsLeft.Columns[2].Text = iResource.GetString("TaskHeader_Indicator");
            lstTaskDataAsFound.Columns[3].Text = lstTaskDataAsLeft.Columns[3].Text = iResource.GetString("TaskHeader_Error");

            // The max, span and zero value labels also get a black ForeColor, while the hysteresis
            // labels keep their colour.
            lblAsFoundMaxError.Text = "-----"; lblAsFoundMaxError.ForeColor = Color.Black;
            lblAsFoundMaxHysteresis.Text = "-----";
            lblAsFoundSpanError.Text = "-----"; lblAsFoundSpanError.ForeColor = Color.Black;
            lblAsFoundZeroError.Text = "-----"; lblAsFoundZeroError.ForeColor = Color.Black;

            lblAsLeftMaxError.Text = "-----"; lblAsLeftMaxError.ForeColor = Color.Black;
            lblAsLeftMaxHysteresis.Text = "-----";
            lblAsLeftSpanError.Text = "-----"; lblAsLeftSpanError.ForeColor = Color.Black;
            lblAsLeftZeroError.Text = "-----"; lblAsLeftZeroError.ForeColor = Color.Black;
        }

        /// <summary>
        /// Wired to lstSnapshot only, so its other columns can be resized freely.
        /// </summary>
        private void lstSnapshot_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // The first column is an empty spacer and is kept at a fixed width.
            if (e.ColumnIndex == 0)
            {
                // Besides cancelling, NewWidth is set back to the current width of column 0.
                e.Cancel = true;
                e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
            }
        }

        private void lstSnapshot_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The buttons follow the selection. Because MultiSelect is off, the deselect event of
            // the old item and the select event of the new item toggle them in sequence.
            btnSnapshotDelete.Enabled = btnSnapshotDeleteALL.Enabled = btnSnapshotExport.Enabled = e.IsSelected;
        }

        /// <summary>
        /// The task buttons and the export-all drop-down follow the selection the same way the
        /// snapshot buttons do, and they are disabled when no row is selected.
        /// </summary>
        private void lstTask_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            btnTaskDelete.Enabled = btnTaskDeleteALL.Enabled = btnTaskExport.Enabled = this.toolStripDropDownBtnExportAll.Enabled = e.IsSelected;
        }

        /// <summary>
        /// Opens the rename dialog with the current name. Cancel leaves the name, title and profile
        /// unchanged.
        /// </summary>
        private void rbtnCustomName_Click(object sender, EventArgs e)
        {
            Rename rename = new Rename(gaugeName);
            if (rename.ShowDialog() == DialogResult.OK)
            {
                // The dialog's name is taken as it is. An empty result is stored too, and the next
                // constructor then falls back to the serial number.
                gaugeName = rename.name;
                this.Text = string.Format("{0} ({1})", instrument.Model, this.gaugeName);
                // The new name is stored under the serial number, so it appears again the next
                // time this device is opened.
                iProfile.SetValue("GaugeName", instrument.SerialNumber, this.gaugeName, GlobalParameters.ProfileFilePath);
            }
        }

        /// <summary>
        /// Ignores the selection and reapplies the 'Azure' theme.
        /// </summary>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetStyle("Azure");
        }

        #region UI

        /// <summary>
        /// Unknown theme names fall through to the default light-blue theme, which the constructor
        /// and the style handler use as "Azure".
        /// </summary>
        public void SetStyle(string Name)
        {
            // Halo starts as white. Only Dark and Nature change it and pass the variable, while
            // the other themes pass a colour literal to SetBase.
            Color Halo = Color.White;
            switch (Name)
            {
                // Each theme sets the form background and gives SetBase a base colour as separate
                // R, G and B values plus a halo colour. SetBase derives all other shades from that
                // base.
                case "Dark":
                    this.BackColor = Color.FromArgb(88, 77, 69);
                    Halo = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, Halo);
                    break;
                case "Nature":
                    this.BackColor = Color.FromArgb(78, 127, 52);
                    Halo = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, Halo);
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
                // Base (215, 227, 242) is the same BaseColor the designer gives the pages and
                // panels, so applying it at startup keeps their designed colours.
                default:
                    this.BackColor = Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }

        /// <summary>
        /// Recolours panel1's direct children by exact type: the tab strip, then the page switcher
        /// with its pages, panels and ribbon buttons. Each shade is the base channels plus a fixed
        /// offset.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            // Layout is suspended while the colours of the whole control tree are changed, so the
            // form repaints once.
            this.SuspendLayout();
            // Only direct children of panel1 are visited here, and nested controls are reached
            // through the explicit loops below.
            foreach (Control ControlTemplate in this.panel1.Controls)
            {
                // typeof(...) == GetType() matches the exact class only, so a control of a derived
                // type is not recoloured.
                if (typeof(TabStrip) == ControlTemplate.GetType())
                {
                    ((TabStripProfessionalRenderer)((TabStrip)ControlTemplate).Renderer).HaloColor = HaloColor;
                    ((TabStripProfessionalRenderer)((TabStrip)ControlTemplate).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);

                    // Every item of the strip is cast to Tab, so the strip must hold only Tab
                    // items.
                    for (int i = 0; i < ((TabStrip)ControlTemplate).Items.Count; i++)
                    {
                        Tab t = (Tab)((TabStrip)ControlTemplate).Items[i];
                        // Dark base colours get lighter text and light base colours get darker
                        // text. If the offset moves a channel outside 0..255, FromArgb throws and
                        // the fallback near-white or near-black is used.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try
                            {
                                // Dark's base (87, 61, 53) has brightness below 0.5 and gives tab
                                // text (163, 132, 119).
                                t.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch
                            {
                                // Used when any channel of the lighter shade goes past 255.
                                t.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            try
                            {
                                // The default base (215, 227, 242) has brightness above 0.5 and
                                // gives tab text (119, 136, 156).
                                t.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                // Used when any channel of the darker shade drops below 0.
                                t.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    // The strip background is shifted by (-24, -8, +12). No fallback guards this
                    // one, so a theme with R below 24, G below 8 or B above 243 throws here.
                    ControlTemplate.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                // The switcher gets the same background as the strip, so base (215, 227, 242)
                // becomes (191, 219, 254).
                if (typeof(TabPageSwitcher) == ControlTemplate.GetType())
                {
                    ControlTemplate.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control ControlTemplates in ControlTemplate.Controls)
                    {
                        // Pages get the base colour for both their normal and 'on' colours.
                        if (typeof(TabStripPage) == ControlTemplates.GetType())
                        {
                            ((TabStripPage)ControlTemplates).BaseColor = Color.FromArgb(R, G, B);
                            ((TabStripPage)ControlTemplates).BaseColorOn = Color.FromArgb(R, G, B);
                            foreach (Control ControlTemplatess in ControlTemplates.Controls)
                            {
                                // Panels get the same text-colour rule, the base colour, and an
                                // 'on' colour of base plus (16, 11, 6), which is (231, 238, 248)
                                // for the default base.
                                if (typeof(TabPanel) == ControlTemplatess.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            ControlTemplatess.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            ControlTemplatess.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            ControlTemplatess.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            ControlTemplatess.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    ((TabPanel)ControlTemplatess).BaseColor = Color.FromArgb(R, G, B);
                                    ((TabPanel)ControlTemplatess).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    // Ribbon buttons inside each panel get the base as InfoColor
                                    // and the same text-colour rule. Controls of other types are
                                    // left as they are.
                                    foreach (Control ControlTemplatesss in ControlTemplatess.Controls)
                                    {
                                        if (typeof(RibbonButton) == ControlTemplatesss.GetType())
                                        {
                                            ((RibbonButton)ControlTemplatesss).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonButton RB = (RibbonButton)ControlTemplatesss;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    RB.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    RB.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    RB.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    RB.ForeColor = Color.FromArgb(10, 10, 10);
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
            // false resumes layout without forcing an immediate layout pass.
            this.ResumeLayout(false);
        }
        #endregion

        private void tab1_Click(object sender, EventArgs e)
        {
            if (tabInstrument.SelectedTab.Equals(tabTask))
            {
            }
        }

        /// <summary>
        /// Reads all tasks from the device into lstTask. The device calls run on the UI thread, and
        /// DoEvents keeps the window responsive between tasks.
        /// </summary>
        private void btnTaskRefresh_Click(object sender, EventArgs e)
        {
            // Disable the task panel and the snapshot tab while the device is read, so the user
            // cannot start a second device operation from inside the DoEvents calls below.
            tabPanelTask.Enabled = tabSnapshot.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            // Details are cleared first so they never show a task from the previous list.
            UnLoadTask(); // 清除校验任务显示

            int valCount = 0;
            int index = 1;
            iDPCA device = instrument as iDPCA;
            // If the count cannot be read, an error is shown and the existing rows are kept,
            // because Clear runs only after a successful count.
            if (device.GetTaskCount(out valCount))
            {
                lstTask.Items.Clear();
                for (int i = 0; i < valCount; i++)
                {
                    TaskCPPI_DPC2 task;
                    // Repeat the read of task i until it succeeds or the user chooses Ignore,
                    // which skips the task, or Abort, which stops the refresh. Retry loops back to
                    // the same index.
                    while (true)
                    {
                        if (device.GetTask(i, out task))
                        {
                            // A row gets the check mark when either pass has data.
                            bool hasvalue = task.TaskCalInfo.IsCalibratedAsFound || task.TaskCalInfo.IsCalibratedAsLeft;
                            // index advances only for rows actually added, so the visible numbers
                            // stay 1..n even when Ignore skips tasks.
                            ListViewItem lvi = new ListViewItem(new string[]
                                {
                                    "", 
                                    string.Format("{0}", index++),
                                    task.TaskCalInfo.UUTID,
                                    task.TaskCalInfo.UpdateDateTime.ToString("yyyy-MM-dd"),
                                    hasvalue ? "√" : "",
                                });
                            lvi.Tag = task;
                            // Name keeps the device index, since rows skipped by Ignore shift list positions.
                            lvi.Name = string.Format("{0}", i);
                            lstTask.Items.Add(lvi);
                            // Lets the new row paint before the next device read.
                            Application.DoEvents();
                            break;
                        }
                        else
                        {
                            // Each failed read of index i shows this prompt again until the read
                            // succeeds or the user picks Abort or Ignore.
                            DialogResult dr = MessageBox.Show(
                                iResource.GetString("MSGConnectionError"),
                                "", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation);
                            if (dr == DialogResult.Abort)
                            {
                                // Abort returns early, so the panels and cursor are restored here
                                // as well as at the end of the method.
                                tabPanelTask.Enabled = tabSnapshot.Enabled = true;
                                this.Cursor = Cursors.Default;

                                //停止刷新视图
                                return;
                            }
                            else if (dr == DialogResult.Ignore)
                            {
                                // Leaves the retry loop, so the for loop moves to the next device
                                // index without adding a row for this one.
                                break;
                            }
                            else
                            {
                                //RETRY
                            }
                        }
                    }
                }
            }
            else
            {
                // Nothing is listed in this case, and the selection step below finds no row.
                MessageBox.Show(iResource.GetString("MSGObtainingTaskError"),
                    "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Select the first row only when nothing is selected, so the details pane is filled
            // after a refresh.
            if (lstTask.Items.Count > 0 && lstTask.SelectedItems.Count == 0)
            {
                // Selecting raises SelectedIndexChanged, which runs LoadTask for that row.
                lstTask.Items[0].Selected = true;
            }
            // Reached after the loop, after Ignore skips and after a failed count. Only Abort
            // returns earlier.
            tabPanelTask.Enabled = tabSnapshot.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Deletes the selected task on the device, then updates the list without reading the
        /// device again.
        /// </summary>
        private void btnTaskDelete_Click(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                iDPCA device = instrument as iDPCA;
                // The item Name holds the device's task index, which can differ from the list
                // index when rows were skipped during refresh.
                int idx = lstTask.SelectedIndices[0];
                // With device tasks 0..3 and task 1 skipped by Ignore, the rows hold Names 0, 2
                // and 3.
                int taskIdx = int.Parse(lstTask.Items[idx].Name);
                // The list changes only if the device reports success. Otherwise a message is
                // shown and the row stays.
                if (device.DeleteTask(taskIdx))
                {
                    lstTask.Items.RemoveAt(idx);
                    Application.DoEvents();
                    if (lstTask.Items.Count > 0)
                    {
                        // After a delete the previous row is selected, or the first row when the
                        // deleted row was at the top.
                        if (idx > 0)
                        {
                            // Selecting a row reloads its details through SelectedIndexChanged.
                            lstTask.Items[idx - 1].Selected = true;
                        }
                        else
                        {
                            lstTask.Items[0].Selected = true;
                        }

                        // Renumber the visible index column after removal so it stays 1..n, and
                        // shift the stored device indices that followed the deleted task.
                        for (int i = 0; i < lstTask.Items.Count; i++)
                        {
                            // Continuing the example, deleting the row named 2 leaves Names 0 and
                            // 3. Since 3 is above 2 it becomes 2, and the index column reads 1, 2.
                            lstTask.Items[i].SubItems[1].Text = string.Format("{0}", i + 1);
                            int n = int.Parse(lstTask.Items[i].Name);
                            if (n > taskIdx) lstTask.Items[i].Name = string.Format("{0}", n - 1);
                        }
                    }
                    else
                    {
                        UnLoadTask(); // 清除校验任务显示
                    }
                }
                else
                {
                    MessageBox.Show(iResource.GetString("MSGTaskDeleteFailed"),
                        "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes every task on the device. If the delete fails,
        /// nothing changes and no message is shown.
        /// </summary>
        private void btnTaskDeleteALL_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(iResource.GetString("MSGQueryDeleteAllTask"),
                "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                iDPCA device = instrument as iDPCA;
                // On success the list and details are cleared without reading the device again.
                if (device.DeleteAllTasks())
                {
                    lstTask.Items.Clear();
                    Application.DoEvents();
                    UnLoadTask(); // 清除校验任务显示
                    // Clearing the list raises no selection-changed event, so the buttons are
                    // disabled here explicitly. The export-all button is left as it is.
                    btnTaskDelete.Enabled = btnTaskDeleteALL.Enabled = btnTaskExport.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Exports the selected task to one .xls or .pdf file chosen by the user, then tries to
        /// open it.
        /// </summary>
        private void btnTaskExport_Click(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                TaskCPPI_DPC2 task = (TaskCPPI_DPC2)lstTask.SelectedItems[0].Tag;
                
                SaveFileDialog sf = new SaveFileDialog();
                // Profile section 'Globalization', key 'DefaultDirectory'. The value is used only
                // when the directory exists.
                string path = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (Directory.Exists(path))
                {
                    sf.InitialDirectory = path;
                }
                // There are two filter entries, .xls and .pdf, and the extension of the chosen
                // name later decides the output format.
                sf.Filter = "*.xls|*.xls|*.pdf|*.pdf";
                // The UUT id is suggested as the file name as it stands. ExportAllTask is the path
                // that replaces invalid characters.
                sf.FileName = task.TaskCalInfo.UUTID;
                if (sf.ShowDialog() == DialogResult.OK)
                {
                    // PDF output requires the Office components, and the method returns before
                    // anything is written if they are missing.
                    if (Path.GetExtension(sf.FileName).Equals(".pdf"))
                    {
                        // Equals is an ordinal, case-sensitive comparison, so only a lower-case
                        // '.pdf' extension leads to this check.
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                            return;
                    }
                    // 保存文件名
                    string fileSaveName = sf.FileName;
                    // Export reads the selected row and the labels filled for it, while the task
                    // fetched above is used only for the file name.
                    Export(fileSaveName);
                    try
                    {
                        // Opening the exported file with its associated program is best effort. A
                        // missing file association is ignored.
                        System.Diagnostics.Process.Start(sf.FileName);
                    }
                    catch
                    {

                    }
                }
            }
        }
        /// <summary>
        /// 导出数据文件
        /// </summary>
        /// <param name="fileSaveName"></param>
        private void Export(string fileSaveName)
        {
            // Export reads the currently selected row and the label texts that LoadTask filled, so
            // the task must be selected and loaded before this is called.
            int idx = lstTask.SelectedIndices[0];
            // Profile section 'Langs', key 'Culture', picks the template folder.
            string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            // The template is chosen per culture and per instrument class name:
            // StartupPath\<culture>\Templates\<type name>\Task.xls.
            string filePath = string.Format(@"{0}\{1}\Templates\{2}\Task.xls",
                System.Windows.Forms.Application.StartupPath,
                culture, instrument.GetType().Name);

            // 表头信息(加载指定模板）
            NPOI.SS.UserModel.IWorkbook Workbook = null;
            // The UUT sheet holds Name/Value pairs. The first rows copy the detail labels as
            // displayed, dashes included.
            DataTable reference = new DataTable();
            reference.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
            reference.Rows.Add("Identify", lblTaskIdentity.Text);
            reference.Rows.Add("Category", lblTaskCategory.Text);
            reference.Rows.Add("Name", lblTaskName.Text);
            reference.Rows.Add("Customer", lblTaskCustomer.Text);
            reference.Rows.Add("Operator", lblTaskOperator.Text);
            reference.Rows.Add("UUT Input", lblTaskInput.Text);
            reference.Rows.Add("UUT Output", lblTaskOutput.Text);
            reference.Rows.Add("Tolerance", lblTolerance.Text);
            reference.Rows.Add("Transfer Function", lblTransferFunction.Text);
            reference.Rows.Add("Environment", lblTaskEnvironment.Text);
            // The calibration date comes from the list row text (yyyy-MM-dd) and not from the task
            // object.
            reference.Rows.Add("Cal. Date", lstTask.SelectedItems[0].SubItems[3].Text);

            // 表头信息(任务相关数据)
            TaskCPPI_DPC2 vTask = (TaskCPPI_DPC2)(lstTask.SelectedItems[0].Tag);
            // These rows come straight from the task object and are written for every category,
            // including switch fields such as SetPoint, ResetState and TripType.
            reference.Rows.Add("RangeLow", vTask.TaskCalInfo.UUTInputMin);
            reference.Rows.Add("RangeHigh", vTask.TaskCalInfo.UUTInputMax);
            reference.Rows.Add("Unit", vTask.TaskCalInfo.UUTInputUnit);
            // SetPoint is TaskCalPointList[0], the same value the switch view shows as its
            // setpoint.
            reference.Rows.Add("SetPoint", vTask.TaskCalInfo.TaskCalPointList[0]);
            // Accuracy as a percent of input span. For example, an FS error of 0.5 over a range of
            // 0..100 gives 0.50%. If min equals max the float division gives infinity or NaN
            // rather than throwing.
            float accuracy = vTask.TaskCalInfo.UUTFSError / (vTask.TaskCalInfo.UUTInputMax - vTask.TaskCalInfo.UUTInputMin) * 100;
            // Always two decimals, independent of the task's decimals settings.
            reference.Rows.Add("Accuracy", string.Format("{0}%", accuracy.ToString("F2")));
            // SwitchSetState Open writes 'Normal Close', and any other state writes 'Normal Open'.
            reference.Rows.Add("ResetState", (vTask.TaskCalInfo.TaskSpecialOption.Special_SwitchOpt.SwitchSetState ==
                SwitchState.Open) ? "Normal Close" : "Normal Open");
            // A trip type value of 0 writes 'INC(High)', and any other value writes 'DEC(Low)'.
            reference.Rows.Add("TripType", ((int)vTask.TaskCalInfo.TaskSpecialOption.Special_SwitchOpt.SwitchTripType == 0) ?
                "INC(High)" : "DEC(Low)");
            reference.Rows.Add("UUT Input Lower", vTask.TaskCalInfo.UUTInputMin);
            reference.Rows.Add("UUT Input Upper", vTask.TaskCalInfo.UUTInputMax);
            reference.Rows.Add("UUT Input Unit", vTask.TaskCalInfo.UUTInputUnit);
            reference.Rows.Add("UUT Output Lower", vTask.TaskCalInfo.UUTOutputMin);
            reference.Rows.Add("UUT Output Upper", vTask.TaskCalInfo.UUTOutputMax);
            reference.Rows.Add("UUT Output Unit", vTask.TaskCalInfo.UUTOutputUnit);

            // Each DataTableToExcel call takes the workbook returned by the previous call, so the
            // first call opens the template and the later calls add their sheets to the same
            // workbook.
            Workbook = ADOExcelCreater.DataTableToExcel(Workbook, filePath, "UUT", reference);

            // 校准数据
            DataTable asFounddt = new DataTable();
            DataTable asLeftdt = new DataTable();

            // 表头添加
             DataRow dr = asFounddt.NewRow();
            // Row 0 of each data sheet holds the current header texts, which differ by category.
            DataRow drleft = asLeftdt.NewRow();
            // Columns COL1..COLn-1 skip the spacer column 0, so the five-column grids give
            // COL1..COL4.
            for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
            {
                asFounddt.Columns.Add("COL" + j.ToString(), typeof(string));
                asLeftdt.Columns.Add("COL" + j.ToString(), typeof(string));
            }
            // Both tables are sized from the As Found column count, which assumes the two grids
            // always have the same number of columns.
            for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
            {
                 // Header j of each grid goes to table column j - 1.
                 dr[j - 1] = lstTaskDataAsFound.Columns[j].Text;
                 drleft[j-1]=lstTaskDataAsLeft.Columns[j].Text;
            }
            asFounddt.Rows.Add(dr);
            asLeftdt.Rows.Add(drleft);

            // 数据添加
            for (int i = 0; i < lstTaskDataAsFound.Items.Count; i++)
            {
                // Each grid row is copied cell by cell from subitem 1 on. LoadTask builds every
                // row with five cells.
                dr = asFounddt.NewRow();
                for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
                {
                    dr[j - 1] = lstTaskDataAsFound.Items[i].SubItems[j].Text;
                }
                asFounddt.Rows.Add(dr);
            }
            // The As Left loop uses the As Left grid's own row count.
            for (int i = 0; i < lstTaskDataAsLeft.Items.Count; i++)
            {
                drleft = asLeftdt.NewRow();
                for (int j = 1; j < lstTaskDataAsLeft.Columns.Count; j++)
                {
                    drleft[j - 1] = lstTaskDataAsLeft.Items[i].SubItems[j].Text;
                }
                asLeftdt.Rows.Add(drleft);
            }

            #region 被检表参数
            // Instrument identity for the Reference sheet, taken from the instrument and not from
            // the task.
            DataTable uutdt = new DataTable();
            uutdt.Columns.AddRange(new DataColumn[] {
                new DataColumn("Name",typeof(string)),
                new DataColumn("Value",typeof(string))
            });

            uutdt.Rows.Add("Model", instrument.Model);
            uutdt.Rows.Add("Serial Number", instrument.SerialNumber);
            uutdt.Rows.Add("Reference CustomName", instrument.CustomName);
            uutdt.Rows.Add("Firmware Version", instrument.Version);
            // Errors from the Reference sheet are swallowed, so a template without that sheet
            // still exports.
            try
            {
                Workbook = ADOExcelCreater.DataTableToExcel(Workbook, filePath, "Reference", uutdt);
            }
            catch
            { }
            #endregion
            // These two sheets are written without a try block, so exceptions propagate to the
            // caller.
            Workbook = ADOExcelCreater.DataTableToExcel(Workbook, filePath, "AsFoundData", asFounddt);
            Workbook = ADOExcelCreater.DataTableToExcel(Workbook, filePath, "AsLeftData", asLeftdt);
            // 报告表
            DataTable reportDt = new DataTable();
            // AsReport holds the eight summary slots: four As Found, then four As Left, each in
            // max error, hysteresis, zero, span order.
            reportDt.Columns.AddRange(new DataColumn[] {
                new DataColumn("AsFoundMaxError",typeof(string)),  new DataColumn("AsFoundMaxHysteresis",typeof(string)),
                new DataColumn("AsFoundZeroError",typeof(string)),  new DataColumn("AsFoundSpanError",typeof(string)),
                new DataColumn("AsLeftMaxError",typeof(string)), new DataColumn("AsLeftMaxHysteresis",typeof(string)),
                new DataColumn("AsLeftZeroError",typeof(string)), new DataColumn("AsLeftSpanError",typeof(string)),
            });
            // The report sheet's first row holds the titles and its second row the values, in the
            // same column order.
            reportDt.Rows.Add(new object[] { 
                this.lblAsFoundMaxErrorTitle.Text,this.lblAsFoundMaxHysteresisTitle.Text, 
                this.lblAsFoundZeroErrorTitle.Text, this.lblAsFoundSpanErrorTitle.Text,
                this.lblAsLeftMaxErrorTitle.Text,this.lblAsLeftMaxHysteresisTitle.Text, 
                this.lblAsLeftZeroErrorTitle.Text, this.lblAsLeftSpanErrorTitle.Text,
            });
            // Values are the label texts, so dashes, units and percent signs come through as
            // shown.
            reportDt.Rows.Add(new object[] { 
                this.lblAsFoundMaxError.Text, this.lblAsFoundMaxHysteresis.Text, this.lblAsFoundZeroError.Text, this.lblAsFoundSpanError.Text,
                this.lblAsLeftMaxError.Text, this.lblAsLeftMaxHysteresis.Text, this.lblAsLeftZeroError.Text, this.lblAsLeftSpanError.Text });

            Workbook = ADOExcelCreater.DataTableToExcel(Workbook, filePath, "AsReport", reportDt);

            // Formulas in the template are evaluated after all data is written, so cells that
            // reference the sheets show the new values.
            ADOExcelCreater.FormulaEvaluator(Workbook);

            // The output format is decided from fileSaveName, which is either .xls or .pdf.
            ADOExcelCreater.WriteToExcelOrPDF(Workbook, fileSaveName);
        }

        /// <summary>
        /// Exports every listed task as .xls into one folder.
        /// </summary>
        private void excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportAllTask(false);
        }

        /// <summary>
        /// Checks the Office components once, before any PDF is written.
        /// </summary>
        private void pDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!OfficeHelper.CheckOfficeComponents(true, true))
                return;
            ExportAllTask(true);
        }

        /// <summary>
        /// Exports each row of lstTask to its own file in a folder chosen by the user, selecting
        /// each row in turn so its task is loaded.
        /// </summary>
        private void ExportAllTask(bool IsExportAsPDF)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            string defaultDirectory =
               iProfile.GetValue("Globalization", "DefaultDirectory",
                   GlobalParameters.ProfileFilePath);
            if (Directory.Exists(defaultDirectory))
            {
                dialog.SelectedPath = defaultDirectory;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The status text is set before the loop and replaced after it.
                toolStripStatusLabel1.Text = iResource.GetString("ExportAll_Start");
                string selPath = dialog.SelectedPath;
                // Each task is selected in turn and DoEvents is pumped, so the selection handler
                // runs LoadTask. Export then reads the labels of that task.
                for (int i = 0; i < lstTask.Items.Count; i++)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // MultiSelect is off, so selecting row i deselects the previous one, and
                    // SelectedItems[0] below is row i.
                    lstTask.Items[i].Selected = true;
                    Application.DoEvents();
                    // Read back through the selection, so this is the task held in Items[i].Tag.
                    TaskCPPI_DPC2 vTask = (TaskCPPI_DPC2)(lstTask.SelectedItems[0].Tag);

                    string fileName = string.Format("{0}", vTask.TaskCalInfo.UUTID);
                    // The UUT id is used as the file name, with characters that are invalid in a
                    // path replaced by an underscore.
                    string newFileName = ReplaceInvalidFileChars(fileName, "_");
                    // Conflicts are checked against both .xls and .pdf files.
                    newFileName = ChangeConflictFileName(newFileName, selPath);
                    // Built as '<folder>\<name>.xls' and switched to '.pdf' below when requested.
                    string fileSaveName = string.Format(@"{0}\{1}.xls", selPath, newFileName);
                    if (IsExportAsPDF)
                    {
                        fileSaveName = string.Format(@"{0}\{1}.pdf", selPath, newFileName);
                    }
                    // Each call starts from a null workbook and writes one file.
                    Export(fileSaveName);

                }
                // Shown once, after all tasks are exported.
                MessageBox.Show(iResource.GetString("ExportAll_Successfully"),
                    iResource.GetString("ExportAll_Information"), MessageBoxButtons.OK);

                toolStripStatusLabel1.Text = iResource.GetString("ExportAll_End");
                // The wait cursor set in every iteration is reset only here.
                this.Cursor = Cursors.Default;
                // explorer.exe is located relative to the system directory, and the folder is
                // opened only if that file exists.
                if (File.Exists(Environment.SystemDirectory + ".\\..\\explorer.exe"))
                {
                    // The export folder is passed as the argument.
                    System.Diagnostics.Process.Start(Environment.SystemDirectory + ".\\..\\explorer.exe", selPath);
                }
            }
        }

        /// <summary>
        /// 更改文件名 重名处理
        /// </summary>
        private static string ChangeConflictFileName(string newFileName, string path)
        {
            string s_newFileName = string.Empty;
            string pathFileName = string.Format(@"{0}\{1}.xls", path, newFileName);
            FileInfo fi = new FileInfo(pathFileName);
            // A clash with either extension counts, so an .xls export does not reuse a name
            // already taken by a .pdf.
            if (fi.Exists || File.Exists(string.Format(@"{0}\{1}.pdf", path, newFileName)))
            {
                // Uses the first '(' and the first ')' in the name.
                int indexL = newFileName.IndexOf(@"(");
                int indexR = newFileName.IndexOf(@")");
                int result = -1;
                // A name that contains "(n)" is bumped to "(n+1)". Any other name gets " (1)"
                // appended. The method recurses until no .xls or .pdf with that name exists, so "A"
                // becomes "A (1)" and then "A (2)".
                if (indexL != -1 && indexR != -1 && indexR > indexL && int.TryParse(newFileName.Substring(indexL + 1, indexR - indexL - 1), out result))
                {
                    // Keeps the text up to '(' and from ')' on, so 'Pump(3)' becomes 'Pump(4)' and
                    // 'A (1)' becomes 'A (2)'.
                    newFileName = string.Format("{0}{1}{2}", 
                        newFileName.Substring(0, indexL + 1),
                        result + 1,
                        newFileName.Substring(indexR));
                    // Recursion goes one level deeper for each existing file in the sequence.
                    s_newFileName = ChangeConflictFileName(newFileName, path);
                }
                else
                {
                    // Names without a numbered bracket get ' (1)', so 'Pump' becomes 'Pump (1)'.
                    s_newFileName = string.Format("{0} (1)", newFileName);
                    s_newFileName = ChangeConflictFileName(s_newFileName, path);
                }
            }
            else
            {
                s_newFileName = newFileName;
            }
            return s_newFileName;
        }

        /// <summary>
        /// 替换非法文本
        /// </summary>
        public static string ReplaceInvalidFileChars(string filename, string replaceChar)
        {
            string sInvalidChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            // Regex.Escape keeps characters such as "\" and "]" from breaking the character class.
            // Characters that appear in both invalid sets are simply listed twice.
            Regex re = new Regex(string.Format("[{0}]", Regex.Escape(sInvalidChars)));
            return re.Replace(filename, replaceChar);
        }

        /// <summary>
        /// Reads all snapshots from the device into lstSnapshot and selects the first row.
        /// </summary>
        private void btnSnapshotRefresh_Click(object sender, EventArgs e)
        {
            tabPanelSnapshot.Enabled = tabTask.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            // Unlike the task refresh, the list is cleared before the count is read, so a failed
            // count leaves it empty.
            lstSnapshot.Items.Clear();
            iDPCA device = instrument as iDPCA;
            int idx = 0;
            // idx receives the snapshot count.
            if (device.GetSnapshotCount(out idx))
            {
                // The loop stops at the first snapshot that fails to read, so later snapshots are
                // not listed.
                for (int i = 0; i < idx; i++)
                {
                    // The out argument replaces this instance.
                    Snapshot snap = new Snapshot();
                    if (device.GetSnapshot(i, out snap))
                    {
                        // Value cells drop the unit when the value equals Snapshot.OVERFLOW,
                        // leaving the value followed by a space.
                        ListViewItem lvi = new ListViewItem(new string[] { 
                            string.Empty, 
                            (i + 1).ToString(), 
                            snap.Name, 
                            snap.Time, 
                            snap.dc24V,
                            snap.Measure, 
                            string.Format("{0} {1}", snap.MeasureValue,snap.MeasureValue.Equals(Snapshot.OVERFLOW)?string.Empty:snap.MeasureUnit),
                            snap.Source,
                            string.Format("{0} {1}", snap.SourceValue, snap.SourceValue.Equals(Snapshot.OVERFLOW)?string.Empty:snap.SourceUnit),
                        });
                        // Alternating row colours are set from the device index at refresh time
                        // and are not recomputed after a delete.
                        lvi.BackColor = i % 2 == 0 ? Color.White : Color.LightCyan;
                        lstSnapshot.Items.Add(lvi);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // Gives the list focus before the first row is selected.
            lstSnapshot.Select();
            if (lstSnapshot.Items.Count > 0)
            {
                // Selecting enables the snapshot buttons through ItemSelectionChanged.
                lstSnapshot.Items[0].Selected = true;
            }

            tabPanelSnapshot.Enabled = tabTask.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Deletes the selected snapshot on the device and updates the list without reading it
        /// again.
        /// </summary>
        private void btnSnapshotDelete_Click(object sender, EventArgs e)
        {
            if (lstSnapshot.SelectedItems.Count > 0)
            {
                iDPCA device = instrument as iDPCA;
                // The list index is passed as the device snapshot index, which assumes the list
                // mirrors device order.
                int idx = lstSnapshot.SelectedIndices[0];
                if (device.DeleteSnapshot(idx))
                {
                    lstSnapshot.Items.RemoveAt(idx);

                    // Renumbers the index column 1..n after the removal.
                    for (int i = 0; i < lstSnapshot.Items.Count; i++)
                    {
                        lstSnapshot.Items[i].SubItems[1].Text = string.Format("{0}", i + 1);
                    }

                    lstSnapshot.Select();
                    if (lstSnapshot.Items.Count > 0)
                    {
                        // After a delete the row now at the same position is selected, or the new
                        // last row when the deleted row was at the end.
                        if (idx < lstSnapshot.Items.Count)
                        {
                            // With three rows, deleting row 1 selects the new row 1. Deleting row
                            // 2 leaves two rows, so row 1 is selected through the branch below.
                            lstSnapshot.Items[idx].Selected = true;
                        }
                        else if (idx - 1 < lstSnapshot.Items.Count)
                        {
                            lstSnapshot.Items[idx - 1].Selected = true;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(iResource.GetString("MSGDeleteSnapshotFailed"),
                       string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes all snapshots on the device. A failure shows a
        /// message and keeps the list.
        /// </summary>
        private void btnSnapshotDeleteALL_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(iResource.GetString("MSGQueryDeleteAllSnapshots"),
                "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                iDPCA device = instrument as iDPCA;
                if (device.DeleteAllSnapshots())
                {
                    lstSnapshot.Items.Clear();
                    // Clearing the list raises no selection-changed event, so the buttons are
                    // disabled here.
                    btnSnapshotDelete.Enabled = btnSnapshotDeleteALL.Enabled = btnSnapshotExport.Enabled = false;
                }
                else
                {
                    MessageBox.Show(iResource.GetString("MSGDeleteAllSnapshotFailed"),
                       string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Exports every snapshot row, selected or not, to one .xls or .pdf chosen by the user. No
        /// default file name is suggested.
        /// </summary>
        private void btnSnapshotExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog sf = new SaveFileDialog();
            string path = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (Directory.Exists(path))
            {
                sf.InitialDirectory = path;
            }
            sf.Filter = "*.xls|*.xls|*.pdf|*.pdf";
            if (sf.ShowDialog() == DialogResult.OK)
            {
                if (Path.GetExtension(sf.FileName).Equals(".pdf"))
                {
                    // Same Office check as in the task export.
                    if (!OfficeHelper.CheckOfficeComponents(true, true))
                        return;
                }
                // Same profile culture lookup as in Export.
                string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // The snapshot template is chosen per culture and per instrument class name, like
                // the task template.
                string filePath = string.Format(@"{0}\{1}\Templates\{2}\Snapshot.xls",
                   System.Windows.Forms.Application.StartupPath,
                   culture, instrument.GetType().Name);

                // 表头信息(加载指定模板）
                NPOI.SS.UserModel.IWorkbook Workbook = null;
                // The snapshot sheet columns are named after the ListView column Names, and the
                // spacer column 0 is skipped.
                DataTable dt = GetDataTable(lstSnapshot);

                // SnapshotData is written first and starts from a null workbook.
                Workbook = ADOExcelCreater.DataTableToExcel(Workbook, filePath, "SnapshotData", dt);

                DataTable reference = new DataTable();

                reference.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
                reference.Rows.Add("Model", instrument.Model);
                reference.Rows.Add("Serial Number", instrument.SerialNumber);
                reference.Rows.Add("Reference CustomName", instrument.CustomName);
                reference.Rows.Add("Firmware Version", instrument.Version);
                // As in Export, a failure writing the Reference sheet is ignored.
                try
                {
                    Workbook = ADOExcelCreater.DataTableToExcel(Workbook, filePath, "Reference", reference);
                }
                catch
                {

                }
                // Formulas are evaluated after both sheets are written.
                ADOExcelCreater.FormulaEvaluator(Workbook);

                // The extension of sf.FileName selects xls or pdf output.
                ADOExcelCreater.WriteToExcelOrPDF(Workbook, sf.FileName);
                try
                {
                    // Opening the file with its associated program is best effort, as in the task
                    // export.
                    System.Diagnostics.Process.Start(sf.FileName);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Keeps the first five snapshot columns at their widths and splits the rest of the list
        /// width among the others. It is called from the constructor and on every resize.
        /// </summary>
        private void lstSnapshot_Resize(object sender, EventArgs e)
        {
            // The sender must be a ListView, and the constructor passes lstSnapshot.
            ListView lv = (ListView)sender;
            // lstSnapshot has nine columns, so the divisor below is 9 - 5 = 4.
            int headCount = 5;
            int cWidth = lv.Width;
            for (int i = 0; i < headCount; i++)
            {
                cWidth -= lv.Columns[i].Width;
            }
            // The first five columns (blank, index, name, time, loop power) keep their widths and
            // the leftover width is split evenly among the remaining columns. With a width of 900,
            // fixed widths summing to 400 and four remaining columns, each gets 125 - 1 = 124.
            int cWidth2 = cWidth/(lv.Columns.Count - headCount);
            for (int i = 0; i < lv.Columns.Count - headCount; i++)
            {
                // The literal 5 is the same offset as headCount.
                lv.Columns[i + 5].Width = cWidth2 - 1;
            }
        }

        /// <summary>
        /// Turns every row of a ListView into a DataTable of strings, skipping column 0. The column
        /// Names become the DataTable column names, so non-empty names must be distinct or Add
        /// throws.
        /// </summary>
        private DataTable GetDataTable(ListView list)
        {
            DataTable dt = new DataTable();
            for (int i = 1; i < list.Columns.Count; i++)
            {
                dt.Columns.Add(list.Columns[i].Name, typeof(string));
            }
            // Every item needs a subitem for each column, otherwise SubItems[k] throws.
            for (int j = 0; j < list.Items.Count; j++)
            {
                DataRow ddr = dt.NewRow();
                for (int k = 1; k < list.Columns.Count; k++)
                {
                    ddr[k - 1] = list.Items[j].SubItems[k].Text;
                }
                dt.Rows.Add(ddr);
            }
            return dt;
        }

        /// <summary>
        /// components holds only the non-control components created by the designer. The controls
        /// are disposed through the form's control tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, only the base class runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class disposes the child controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. Text, positions and most images come from the form's resources,
        /// and events are wired here: lstSnapshot's width, selection and resize handlers, lstTask's
        /// two selection handlers, the click handlers of the task, snapshot, rename and export-all
        /// controls, and tabTask's click. The switcher starts on tabStripPage2, the snapshot page.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPCInstrument2));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.label3 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownBtnExportAll = new System.Windows.Forms.ToolStripDropDownButton();
            this.excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new TabPageSwitcher();
            this.tabStripPage2 = new TabStripPage();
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
            this.tabPanelSnapshot = new TabPanel();
            this.btnSnapshotExport = new RibbonButton();
            this.btnSnapshotDeleteALL = new RibbonButton();
            this.btnSnapshotDelete = new RibbonButton();
            this.btnSnapshotRefresh = new RibbonButton();
            this.tabStripPage1 = new TabStripPage();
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
            this.tbcAsLeft = new System.Windows.Forms.TabControl();
            this.tpAsLeft = new System.Windows.Forms.TabPage();
            this.lstTaskDataAsLeft = new System.Windows.Forms.ListView();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.colAsLeftNO = new System.Windows.Forms.ColumnHeader();
            this.colAsLeftStandard = new System.Windows.Forms.ColumnHeader();
            this.colAsLeftIndicator = new System.Windows.Forms.ColumnHeader();
            this.colAsLeftError = new System.Windows.Forms.ColumnHeader();
            this.tbcAsFound = new System.Windows.Forms.TabControl();
            this.tpAsFound = new System.Windows.Forms.TabPage();
            this.lstTaskDataAsFound = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.colAsFoundNo = new System.Windows.Forms.ColumnHeader();
            this.colAsFoundStandard = new System.Windows.Forms.ColumnHeader();
            this.colAsFoundIndicator = new System.Windows.Forms.ColumnHeader();
            this.colAsFoundError = new System.Windows.Forms.ColumnHeader();
            this.tabPanelTask = new TabPanel();
            this.rbtnCustomName = new RibbonButton();
            this.btnTaskExport = new RibbonButton();
            this.btnTaskDeleteALL = new RibbonButton();
            this.btnTaskDelete = new RibbonButton();
            this.btnTaskRefresh = new RibbonButton();
            this.tabStripPage3 = new TabStripPage();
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
            this.lblVersion = new TabPanel();
            this.btnUpgradeStop = new RibbonButton();
            this.btnUpgradeGo = new RibbonButton();
            this.tabStripPage4 = new TabStripPage();
            this.tabPanel4 = new TabPanel();
            this.tabPanel1 = new TabPanel();
            this.tabPanel2 = new TabPanel();
            this.tabInstrument = new TabStrip();
            this.tabTask = new Tab();
            this.tabSnapshot = new Tab();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPanelSnapshot.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tbcAsLeft.SuspendLayout();
            this.tpAsLeft.SuspendLayout();
            this.tbcAsFound.SuspendLayout();
            this.tpAsFound.SuspendLayout();
            this.tabPanelTask.SuspendLayout();
            this.tabStripPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.lblVersion.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.label3);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.toolStrip1);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.TopToolStripPanelVisible = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownBtnExportAll});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripDropDownBtnExportAll
            // 
            this.toolStripDropDownBtnExportAll.BackColor = System.Drawing.Color.Transparent;
            this.toolStripDropDownBtnExportAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownBtnExportAll.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.excelToolStripMenuItem,
            this.pDFToolStripMenuItem});
            resources.ApplyResources(this.toolStripDropDownBtnExportAll, "toolStripDropDownBtnExportAll");
            this.toolStripDropDownBtnExportAll.Image = torlaRia.Properties.Resources.Verify;
            this.toolStripDropDownBtnExportAll.Name = "toolStripDropDownBtnExportAll";
            // 
            // excelToolStripMenuItem
            // 
            this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
            resources.ApplyResources(this.excelToolStripMenuItem, "excelToolStripMenuItem");
            this.excelToolStripMenuItem.Click += new System.EventHandler(this.excelToolStripMenuItem_Click);
            // 
            // pDFToolStripMenuItem
            // 
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            resources.ApplyResources(this.pDFToolStripMenuItem, "pDFToolStripMenuItem");
            this.pDFToolStripMenuItem.Click += new System.EventHandler(this.pDFToolStripMenuItem_Click);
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
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage2);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage3);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage4);
            resources.ApplyResources(this.tabPageSwitcher1, "tabPageSwitcher1");
            this.tabPageSwitcher1.Name = "tabPageSwitcher1";
            this.tabPageSwitcher1.SelectedTabStripPage = this.tabStripPage2;
            this.tabPageSwitcher1.TabStrip = this.tabInstrument;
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
            // columnHeader1 .. colSourceValue
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            resources.ApplyResources(this.colIndex, "colIndex");
            resources.ApplyResources(this.colSnapName, "colSnapName");
            resources.ApplyResources(this.colDatetime, "colDatetime");
            resources.ApplyResources(this.colLoopPower, "colLoopPower");
            resources.ApplyResources(this.colMeasurement, "colMeasurement");
            resources.ApplyResources(this.colMeasureValue, "colMeasureValue");
            resources.ApplyResources(this.colSourcing, "colSourcing");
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
            this.btnSnapshotExport.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotExport.img_on = torlaRia.Properties.Resources.B_on1;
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
            this.btnSnapshotDeleteALL.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotDeleteALL.img_on = torlaRia.Properties.Resources.B_on1;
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
            this.btnSnapshotDelete.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotDelete.img_on = torlaRia.Properties.Resources.B_on1;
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
            this.btnSnapshotRefresh.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotRefresh.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotRefresh.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotRefresh.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotRefresh.InfoImage = "";
            this.btnSnapshotRefresh.InfoTitle = "Log Window";
            this.btnSnapshotRefresh.Name = "btnSnapshotRefresh";
            this.btnSnapshotRefresh.UseVisualStyleBackColor = true;
            this.btnSnapshotRefresh.Click += new System.EventHandler(this.btnSnapshotRefresh_Click);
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
            this.lstTask.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstTask_ItemSelectionChanged);
            this.lstTask.SelectedIndexChanged += new System.EventHandler(this.lstTask_SelectedIndexChanged);
            // 
            // columnHeader2 .. columnHeader6
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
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
            // table labels
            // 
            resources.ApplyResources(this.lblAsLeftSpanError, "lblAsLeftSpanError");
            this.lblAsLeftSpanError.Name = "lblAsLeftSpanError";
            resources.ApplyResources(this.lblAsFoundSpanError, "lblAsFoundSpanError");
            this.lblAsFoundSpanError.Name = "lblAsFoundSpanError";
            resources.ApplyResources(this.lblAsLeftZeroError, "lblAsLeftZeroError");
            this.lblAsLeftZeroError.Name = "lblAsLeftZeroError";
            resources.ApplyResources(this.lblAsFoundZeroError, "lblAsFoundZeroError");
            this.lblAsFoundZeroError.Name = "lblAsFoundZeroError";
            resources.ApplyResources(this.lblAsFoundSpanErrorTitle, "lblAsFoundSpanErrorTitle");
            this.lblAsFoundSpanErrorTitle.Name = "lblAsFoundSpanErrorTitle";
            resources.ApplyResources(this.lblAsFoundZeroErrorTitle, "lblAsFoundZeroErrorTitle");
            this.lblAsFoundZeroErrorTitle.Name = "lblAsFoundZeroErrorTitle";
            resources.ApplyResources(this.lblAsLeftSpanErrorTitle, "lblAsLeftSpanErrorTitle");
            this.lblAsLeftSpanErrorTitle.Name = "lblAsLeftSpanErrorTitle";
            resources.ApplyResources(this.lblAsLeftZeroErrorTitle, "lblAsLeftZeroErrorTitle");
            this.lblAsLeftZeroErrorTitle.Name = "lblAsLeftZeroErrorTitle";
            resources.ApplyResources(this.lblAsFoundMaxHysteresisTitle, "lblAsFoundMaxHysteresisTitle");
            this.lblAsFoundMaxHysteresisTitle.Name = "lblAsFoundMaxHysteresisTitle";
            resources.ApplyResources(this.lblAsFoundMaxErrorTitle, "lblAsFoundMaxErrorTitle");
            this.lblAsFoundMaxErrorTitle.Name = "lblAsFoundMaxErrorTitle";
            resources.ApplyResources(this.lblAsFoundMaxHysteresis, "lblAsFoundMaxHysteresis");
            this.lblAsFoundMaxHysteresis.Name = "lblAsFoundMaxHysteresis";
            resources.ApplyResources(this.lblAsFoundMaxError, "lblAsFoundMaxError");
            this.lblAsFoundMaxError.Name = "lblAsFoundMaxError";
            resources.ApplyResources(this.lblAsLeftMaxHysteresis, "lblAsLeftMaxHysteresis");
            this.lblAsLeftMaxHysteresis.Name = "lblAsLeftMaxHysteresis";
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            resources.ApplyResources(this.lblAsLeftMaxError, "lblAsLeftMaxError");
            this.lblAsLeftMaxError.Name = "lblAsLeftMaxError";
            resources.ApplyResources(this.lblTransferFunction, "lblTransferFunction");
            this.lblTransferFunction.Name = "lblTransferFunction";
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            resources.ApplyResources(this.lblTaskEnvironment, "lblTaskEnvironment");
            this.lblTaskEnvironment.Name = "lblTaskEnvironment";
            resources.ApplyResources(this.lblAsLeftMaxHysteresisTitle, "lblAsLeftMaxHysteresisTitle");
            this.lblAsLeftMaxHysteresisTitle.Name = "lblAsLeftMaxHysteresisTitle";
            resources.ApplyResources(this.lblAsLeftMaxErrorTitle, "lblAsLeftMaxErrorTitle");
            this.lblAsLeftMaxErrorTitle.Name = "lblAsLeftMaxErrorTitle";
            resources.ApplyResources(this.lblTolerance, "lblTolerance");
            this.lblTolerance.Name = "lblTolerance";
            resources.ApplyResources(this.lblTaskOutput, "lblTaskOutput");
            this.lblTaskOutput.Name = "lblTaskOutput";
            resources.ApplyResources(this.lblTaskInput, "lblTaskInput");
            this.lblTaskInput.Name = "lblTaskInput";
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.SetColumnSpan(this.label2, 4);
            this.label2.Name = "label2";
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            resources.ApplyResources(this.lblTaskIdentity, "lblTaskIdentity");
            this.lblTaskIdentity.Name = "lblTaskIdentity";
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            resources.ApplyResources(this.label24, "label24");
            this.label24.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.SetColumnSpan(this.label24, 4);
            this.label24.Name = "label24";
            resources.ApplyResources(this.lblTaskOperator, "lblTaskOperator");
            this.lblTaskOperator.Name = "lblTaskOperator";
            resources.ApplyResources(this.lblTaskCustomer, "lblTaskCustomer");
            this.lblTaskCustomer.Name = "lblTaskCustomer";
            resources.ApplyResources(this.lblTaskName, "lblTaskName");
            this.lblTaskName.Name = "lblTaskName";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.lblTaskCategory, "lblTaskCategory");
            this.lblTaskCategory.Name = "lblTaskCategory";
            resources.ApplyResources(this.label11, "label11");
            this.label11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.SetColumnSpan(this.label11, 4);
            this.label11.Name = "label11";
            // 
            // groupBox7
            // 
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Controls.Add(this.tbcAsLeft);
            this.groupBox7.Controls.Add(this.tbcAsFound);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // tbcAsLeft
            // 
            this.tbcAsLeft.Controls.Add(this.tpAsLeft);
            resources.ApplyResources(this.tbcAsLeft, "tbcAsLeft");
            this.tbcAsLeft.Name = "tbcAsLeft";
            this.tbcAsLeft.SelectedIndex = 0;
            // 
            // tpAsLeft
            // 
            this.tpAsLeft.Controls.Add(this.lstTaskDataAsLeft);
            resources.ApplyResources(this.tpAsLeft, "tpAsLeft");
            this.tpAsLeft.Name = "tpAsLeft";
            this.tpAsLeft.UseVisualStyleBackColor = true;
            // 
            // lstTaskDataAsLeft
            // 
            this.lstTaskDataAsLeft.AutoArrange = false;
            this.lstTaskDataAsLeft.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.colAsLeftNO,
            this.colAsLeftStandard,
            this.colAsLeftIndicator,
            this.colAsLeftError});
            resources.ApplyResources(this.lstTaskDataAsLeft, "lstTaskDataAsLeft");
            this.lstTaskDataAsLeft.GridLines = true;
            this.lstTaskDataAsLeft.MultiSelect = false;
            this.lstTaskDataAsLeft.Name = "lstTaskDataAsLeft";
            this.lstTaskDataAsLeft.UseCompatibleStateImageBehavior = false;
            this.lstTaskDataAsLeft.View = System.Windows.Forms.View.Details;
            resources.ApplyResources(this.columnHeader8, "columnHeader8");
            resources.ApplyResources(this.colAsLeftNO, "colAsLeftNO");
            resources.ApplyResources(this.colAsLeftStandard, "colAsLeftStandard");
            resources.ApplyResources(this.colAsLeftIndicator, "colAsLeftIndicator");
            resources.ApplyResources(this.colAsLeftError, "colAsLeftError");
            // 
            // tbcAsFound
            // 
            this.tbcAsFound.Controls.Add(this.tpAsFound);
            resources.ApplyResources(this.tbcAsFound, "tbcAsFound");
            this.tbcAsFound.Name = "tbcAsFound";
            this.tbcAsFound.SelectedIndex = 0;
            // 
            // tpAsFound
            // 
            this.tpAsFound.Controls.Add(this.lstTaskDataAsFound);
            resources.ApplyResources(this.tpAsFound, "tpAsFound");
            this.tpAsFound.Name = "tpAsFound";
            this.tpAsFound.UseVisualStyleBackColor = true;
            // 
            // lstTaskDataAsFound
            // 
            this.lstTaskDataAsFound.AutoArrange = false;
            this.lstTaskDataAsFound.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.colAsFoundNo,
            this.colAsFoundStandard,
            this.colAsFoundIndicator,
            this.colAsFoundError});
            resources.ApplyResources(this.lstTaskDataAsFound, "lstTaskDataAsFound");
            this.lstTaskDataAsFound.GridLines = true;
            this.lstTaskDataAsFound.MultiSelect = false;
            this.lstTaskDataAsFound.Name = "lstTaskDataAsFound";
            this.lstTaskDataAsFound.UseCompatibleStateImageBehavior = false;
            this.lstTaskDataAsFound.View = System.Windows.Forms.View.Details;
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            resources.ApplyResources(this.colAsFoundNo, "colAsFoundNo");
            resources.ApplyResources(this.colAsFoundStandard, "colAsFoundStandard");
            resources.ApplyResources(this.colAsFoundIndicator, "colAsFoundIndicator");
            resources.ApplyResources(this.colAsFoundError, "colAsFoundError");
            // 
            // tabPanelTask
            // 
            this.tabPanelTask.BackColor = System.Drawing.Color.Transparent;
            this.tabPanelTask.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelTask.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelTask.Caption = "";
            this.tabPanelTask.Controls.Add(this.toolStripContainer1);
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
            this.rbtnCustomName.Image = torlaRia.Properties.Resources.Rename;
            this.rbtnCustomName.img = torlaRia.Properties.Resources.Rename;
            this.rbtnCustomName.img_back = null;
            this.rbtnCustomName.img_click = torlaRia.Properties.Resources.B_click1;
            this.rbtnCustomName.img_on = torlaRia.Properties.Resources.B_on1;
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
            this.btnTaskExport.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnTaskExport.img_on = torlaRia.Properties.Resources.B_on1;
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
            this.btnTaskDeleteALL.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnTaskDeleteALL.img_on = torlaRia.Properties.Resources.B_on1;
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
            this.btnTaskDelete.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnTaskDelete.img_on = torlaRia.Properties.Resources.B_on1;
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
            this.btnTaskRefresh.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnTaskRefresh.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnTaskRefresh.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskRefresh.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnTaskRefresh.InfoImage = "diagram.png";
            this.btnTaskRefresh.InfoTitle = "Set the main parameters";
            this.btnTaskRefresh.Name = "btnTaskRefresh";
            this.btnTaskRefresh.UseVisualStyleBackColor = true;
            this.btnTaskRefresh.Click += new System.EventHandler(this.btnTaskRefresh_Click);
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
            resources.ApplyResources(this.lblFirmwareFile, "lblFirmwareFile");
            this.lblFirmwareFile.Name = "lblFirmwareFile";
            resources.ApplyResources(this.lblFirmwareSize, "lblFirmwareSize");
            this.lblFirmwareSize.Name = "lblFirmwareSize";
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            resources.ApplyResources(this.lblFirmwareCreateTime, "lblFirmwareCreateTime");
            this.lblFirmwareCreateTime.Name = "lblFirmwareCreateTime";
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            resources.ApplyResources(this.lblFirmwareVersion, "lblFirmwareVersion");
            this.lblFirmwareVersion.Name = "lblFirmwareVersion";
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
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
            // DPCInstrument2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "dpcInstrument2";
            this.ShowInTaskbar = false;
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabStripPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabPanelSnapshot.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.tbcAsLeft.ResumeLayout(false);
            this.tpAsLeft.ResumeLayout(false);
            this.tbcAsFound.ResumeLayout(false);
            this.tpAsFound.ResumeLayout(false);
            this.tabPanelTask.ResumeLayout(false);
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
    }
}
