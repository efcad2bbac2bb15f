/*
 * Shows one connected ATC instrument in a Windows Forms window, themes that window, and lets the
 * user list and delete the calibration results stored on the device. The constructor titles the
 * window and applies a palette: SetStyle picks the colours and SetBase walks the ribbon controls
 * in panel1 to paint them. Refreshing the Task tab takes a filter from a dialog and turns off the
 * task controls. A worker thread then runs RefreshMethod, which queries the device and builds a
 * two-level tree of category nodes holding result nodes, adding each node on the UI thread through
 * Invoke. RefreshEnd then restores the UI on the UI thread, appends child counts and selects the
 * first result. Delete removes the selected result, or all results, on the device first and
 * changes the tree only when the device reports success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using torlaRia.Main.Resource;
using System.Threading;
using torlaRia.Main.Instrument.iInterfaces;
using System.Diagnostics;
using torlaRia.Main.Instrument.iInstrumentApp;
using torlaRia;
using torlaRia.Main;
using Selbera.Comm.Common.Page.Data;
using Selbera.Comm.Common.PageModel;
using Selbera.Comm.Common.Page;
using Selbera.Comm.Common.Document;
using Selbera.Comm.Common.Documenting;
using Selbera.Comm.Devices.ATC.Serialization;
using ATC.Documenting.Serialization.DIResults;
using ATC.Documenting.Serialization;
using Selbera.Comm.Common.Document.Metadata;
using Selbera.Comm.Devices.ATC.Configs;
using Selbera.Comm.Devices.ATC.Task.Config;
using Newtonsoft.Json;
using Selbera.Comm.Devices.ATC.Task;
using Selbera.Comm.Devices.ATC.Document.Metadata;
using Selbera.Comm.Devices.ATC.Configs.Types;
using ATC.Documenting.Serialization.DCResults;
using Selbera.Comm.Devices.PCB.Task.Types;
using System.Runtime.Serialization.Json;
using ATC.Task.Config.DataLoggerread;
using torlaRia.Main.Instrument.iUSBDevice;
using ATC.Task.Config;
using Aspose.Cells;
using torlaRia.Main.Tool;
using torlaRia.Main.Utility;
using ATC.Abstractions;
using Selbera.NPOI.Streaming.DocumentGenerator;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class atcInstrument : Form
    {
        /// <summary>
        /// Shared by the form; not used in the methods shown here.
        /// </summary>
        ToolTip toolTip1 = new ToolTip();
        Thread thdSelected;
        /// <summary>
        /// Typed as the general interface; the task methods cast it to iATC to query, delete and
        /// close results.
        /// </summary>
        private iInstrument instrument = null;
        /// <summary>
        /// Display name of the gauge, set once in the constructor and used in the window title.
        /// </summary>
        string gaugeName = "";

        private System.ComponentModel.IContainer components = null;

        private Label lblTemp7R;
        private Label lblTemp7;
        private Label lblTemp8R;
        private Label lblTemp8;
        private Label lblTemp5R;
        private Label lblTemp5;
        private Label lblTemp6R;
        private Label lblTemp6;
        private Label lblDeviceType;
        private Label lblDeviceTypeR;
        private Label lblDeviceSN;
        private Label lblDeviceSNR;
        private Label lblWeizhi;
        private GroupBox groupBox3;
        private TextBox txtUpgradingLog;
        private Label lblWeizhiR;
        private Label lblDeviceName;
        private Label lblDeviceNameR;
        private Label lblNote;
        private RibbonStyle.TabStripPage tabStripPage3;
        private GroupBox groupBox2;
        private LinkLabel lblFirmwareFile;
        private Label lblFirmwareSize;
        private Label label8;
        private Label lblFirmwareCreateTime;
        private Label label7;
        private Label lblFirmwareVersion;
        private Label label5;
        private Label label6;
        private RibbonStyle.TabPanel lblVersion;
        private RibbonStyle.RibbonButton btnUpgradeStop;
        private RibbonStyle.RibbonButton btnUpgradeGo;
        private Label lblNoteR;
        private Label lblCompany;
        private RibbonStyle.RibbonButton rbtnCustomName;
        private RibbonStyle.TabPanel tabPanel1;
        private RibbonStyle.TabPanel tabPanel4;
        private RibbonStyle.TabPanel tabPanelTask;
        private RibbonStyle.RibbonButton btnTaskExport;
        private RibbonStyle.RibbonButton btnTaskDeleteAll;
        private RibbonStyle.RibbonButton btnTaskDelete;
        private RibbonStyle.RibbonButton btnTaskRefresh;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private RibbonStyle.TabStripPage tabStripPage4;
        private RibbonStyle.TabPanel tabPanel2;
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabTask;
        private RibbonStyle.TabStripPage tabStripPage1;
        private GroupBox groupBox4;
        private TreeView tvTasks;
        private Panel panel2;
        private GroupBox grpDevice;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblCompanyR;
        private Label lblTemp1;
        private Label lblTemp1R;
        private Label lblTemp2;
        private Label lblTemp2R;
        private Label lblTemp4;
        private Label lblTemp4R;
        private StatusStrip statusStrip1;
        private RibbonStyle.TabStripPage tabStripPage2;
        private Panel panel1;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private GroupBox groupBox1;
        private RibbonStyle.TabPanel tabPanelDataLogger;
        private RibbonStyle.RibbonButton btnDataLoggerExport;
        private RibbonStyle.RibbonButton btnDataLoggerDeleteALL;
        private RibbonStyle.RibbonButton btnDataLoggerDelete;
        private RibbonStyle.RibbonButton btnDataLoggerRefresh;
        private SplitContainer splitContainer1;
        private GroupBox groupBox5;
        private ListView lstDataLoggerHeader;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader26;
        private ListView lstDataLoggerResult;
        private ColumnHeader columnHeader25;
        private ColumnHeader columnHeader21;
        private ColumnHeader columnHeader1;
        private SplitContainer splitContainer2;
        private RibbonStyle.Tab tabDataLogger;
        private LoadingCircle loadingCircle1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private Label lblTemp3;
        private Label lblTemp3R;
        private ToolStripContainer toolStripContainer1;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton toolStripDropDownBtnExportAll;
        private ToolStripMenuItem excelToolStripMenuItem;
        private ToolStripMenuItem pDFToolStripMenuItem;
        private Label label17;
        private GroupBox gBoxTaskData1;
        private ListView lstTaskData;
        private TableLayoutPanel tableLayoutPanel2;
        private Label lblTempterature;
        private Label lblTempteratureR;
        private Label lblhumididy;
        private Label lblhumididyR;
        private Label lblOperator;
        private Label lblOperatorR;
        private Label lblExcuteDate;
        private Label lblExcuteDateR;
        private GroupBox groupBox6;
        private TableLayoutPanel tableLayoutPanel3;
        private Label lblReferTemp2;
        private Label lblReferTemp2R;
        private Label lblReferTemp3;
        private Label lblReferTemp3R;
        private Label lblReferName;
        private Label lblReferNameR;
        private Label lblReferSN;
        private Label lblReferSNR;
        private Label lblReferTemp1;
        private Label lblReferTemp1R;
        private Label lblReferRange;
        private Label lblReferRangeR;
        private ColumnHeader DataPath;
        private ColumnHeader ImagePath;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader Guid;
        private LoadingCircle loadingCircle2;
        private GroupBox groupBox7;
        private TableLayoutPanel tableLayoutPanel4;
        private Label label9;
        private Label label1;
        private Label lblreName;
        private Label lblreNotes;
        private Label lblreOperator;
        private Label lblTaskCustomer;
        private Label lblTaskName;
        private Label lblreStartTime;
        private Label lblTaskCategory;
        private Label label11;
        private PictureBox pictureBox1;
        private LoadingCircle loadingCircle3;



        /// <summary>
        /// Builds the designer controls first, because the title and SetStyle below change controls
        /// and properties that InitializeComponent creates.
        /// </summary>
        public atcInstrument(iInstrument inst)
        {
            InitializeComponent();

            // Marks the thread that creates the form as a background thread, so that thread alone
            // does not keep the process running.
            System.Threading.Thread.CurrentThread.IsBackground = true;
            // Looks up a user-chosen gauge name in the profile file under the "GaugeName" section,
            // keyed by the instrument's serial number.
            string Temp = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            // A null or empty profile value falls back to the serial number, so the title always
            // has a name in brackets after the model.
            gaugeName = string.IsNullOrEmpty(Temp) ? inst.SerialNumber : Temp;
            this.Text = string.Format("{0} ({1})", inst.Model, gaugeName);
            instrument = inst;
            // "Azure" matches none of the named cases in SetStyle, so this applies the default
            // palette.
            this.SetStyle("Azure");
        }

        /// <summary>
        /// Ignores which entry was picked and always reapplies the "Azure" (default) palette.
        /// </summary>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetStyle("Azure");
        }

        /// <summary>
        /// Each named palette sets the form background directly and passes a base RGB triple plus a
        /// halo colour to SetBase, which derives every other shade from that triple. Names match
        /// case-sensitively, and any unknown name takes the default branch.
        /// </summary>
        public void SetStyle(String Name)
        {
            // Only the Dark and Nature branches use this variable; the other branches pass their
            // halo colour inline.
            Color FontColor = Color.White;
            switch (Name)
            {
                case "Dark":
                    this.BackColor = System.Drawing.Color.FromArgb(88, 77, 69);
                    FontColor = System.Drawing.Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, FontColor);
                    break;

                case "Nature":
                    this.BackColor = System.Drawing.Color.FromArgb(78, 127, 52);
                    FontColor = System.Drawing.Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, FontColor);
                    break;


                case "Dawn":
                    this.BackColor = System.Drawing.Color.FromArgb(177, 108, 45);
                    SetBase(172, 99, 39, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;


                case "Corn":
                    this.BackColor = System.Drawing.Color.FromArgb(230, 193, 106);
                    SetBase(225, 184, 100, System.Drawing.Color.FromArgb(191, 219, 255));
                    break;

                case "Chocolate":
                    this.BackColor = System.Drawing.Color.FromArgb(87, 54, 34);
                    SetBase(82, 45, 28, System.Drawing.Color.FromArgb(232, 80, 90));
                    break;

                case "Navy":
                    this.BackColor = System.Drawing.Color.FromArgb(88, 121, 169);
                    SetBase(84, 112, 163, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;

                case "Ice":
                    this.BackColor = System.Drawing.Color.FromArgb(235, 243, 236);
                    SetBase(228, 234, 230, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;

                case "Vanilla":
                    this.BackColor = System.Drawing.Color.FromArgb(233, 243, 213);
                    SetBase(228, 234, 207, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;

                case "Canela":
                    this.BackColor = System.Drawing.Color.FromArgb(235, 226, 197);
                    SetBase(228, 217, 191, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;
                case "Cake":
                    this.BackColor = System.Drawing.Color.FromArgb(235, 213, 197);
                    SetBase(228, 204, 198, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;
                default:
                    // Default palette: base (215,227,242). SetBase makes the tab strip base
                    // (219,230,245) and the strip and switcher backgrounds (191,219,254).
                    this.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;
            }
        }


        /// <summary>
        /// Recolours only the direct children of panel1 whose exact runtime type is TabStrip or
        /// TabPageSwitcher. GetType equality skips subclasses. The base colour's brightness, which
        /// is (max+min)/2 of the channels scaled to 0..1, picks the text colour: a lighter shade on
        /// dark bases and a darker shade on light bases.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            // Pairs with ResumeLayout at the end, so the many colour changes do not each trigger a
            // layout pass.
            this.SuspendLayout();
            foreach (Control item in panel1.Controls)
            {
                if (typeof(RibbonStyle.TabStrip) == item.GetType())
                {
                    ((RibbonStyle.TabStripProfessionalRenderer)(((RibbonStyle.TabStrip)item).Renderer)).HaloColor = HaloColor;
                    ((RibbonStyle.TabStripProfessionalRenderer)(((RibbonStyle.TabStrip)item).Renderer)).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    for (int i = 0; i < ((RibbonStyle.TabStrip)item).Items.Count; i++)
                    {
                        RibbonStyle.Tab CurrentTab = (RibbonStyle.Tab)((RibbonStyle.TabStrip)item).Items[i];
                        // Example: the default base (215,227,242) has brightness (242+215)/2/255 ≈
                        // 0.90, which takes the else branch and gives tab text (119,136,156). Dark
                        // (87,61,53) has brightness ≈ 0.27 and gives (163,132,119).
                        if (System.Drawing.Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try
                            {
                                // Color.FromArgb throws ArgumentException when a channel leaves
                                // 0..255. The catch then falls back to near-white text.
                                CurrentTab.ForeColor = System.Drawing.Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch
                            {
                                CurrentTab.ForeColor = System.Drawing.Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            try
                            {
                                // The same range rule applies here. A base too dark for these
                                // subtractions falls back to near-black text.
                                CurrentTab.ForeColor = System.Drawing.Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                CurrentTab.ForeColor = System.Drawing.Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    // Shifts the strip background toward blue. This and the switcher line below
                    // need R >= 24, G >= 8 and B <= 243, because no catch surrounds them.
                    item.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                if (typeof(RibbonStyle.TabPageSwitcher) == item.GetType())
                {
                    item.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    // Descends three levels, from switcher to TabStripPage to TabPanel to
                    // RibbonButton. Controls nested any deeper are not recoloured.
                    foreach (Control playlist in item.Controls)
                    {
                        if (typeof(RibbonStyle.TabStripPage) == playlist.GetType())
                        {
                            ((RibbonStyle.TabStripPage)playlist).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonStyle.TabStripPage)playlist).BaseColorOn = Color.FromArgb(R, G, B);
                            foreach (Control Panel in playlist.Controls)
                            {
                                if (typeof(RibbonStyle.TabPanel) == Panel.GetType())
                                {
                                    if (System.Drawing.Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            Panel.ForeColor = System.Drawing.Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            Panel.ForeColor = System.Drawing.Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            Panel.ForeColor = System.Drawing.Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            Panel.ForeColor = System.Drawing.Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    ((RibbonStyle.TabPanel)Panel).BaseColor = Color.FromArgb(R, G, B);
                                    ((RibbonStyle.TabPanel)Panel).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    foreach (Control tBtn in Panel.Controls)
                                    {
                                        if (typeof(RibbonStyle.RibbonButton) == tBtn.GetType())
                                        {
                                            ((RibbonStyle.RibbonButton)tBtn).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonStyle.RibbonButton tBtn1 = ((RibbonStyle.RibbonButton)tBtn);
                                            if (System.Drawing.Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    tBtn1.ForeColor = System.Drawing.Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    tBtn1.ForeColor = System.Drawing.Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    tBtn1.ForeColor = System.Drawing.Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    tBtn1.ForeColor = System.Drawing.Color.FromArgb(10, 10, 10);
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
            // false resumes layout without forcing an immediate layout pass; only colours changed,
            // not sizes or positions.
            this.ResumeLayout(false);
        }


        #region TaskHandle
        /// <summary>
        /// Runs only if the filter dialog returns OK. The tree is emptied and the task controls are
        /// disabled before the worker starts, so the user cannot act on stale nodes while the query
        /// runs.
        /// </summary>
        private void btnTaskRefresh_Click(object sender, EventArgs e)
        {
            // Kept in a field; the same dialog object is passed to the worker thread as its start
            // parameter.
            refresh = new ATCTaskRefreshConfig();
            if (refresh.ShowDialog() == DialogResult.OK)
            {
                // Detached so that adding and selecting nodes during the load does not fire the
                // selection handler. RefreshEnd attaches it again.
                tvTasks.AfterSelect -= tvTasks_AfterSelect;
                toolStripStatusLabel1.Text = Resource.iResource.GetString("Refreshing");
                UnLoadTask();
                this.tabPanelTask.Enabled = false;
                this.btnTaskDelete.Enabled = false;
                this.btnTaskDeleteAll.Enabled = false;
                this.btnTaskExport.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                tvTasks.Visible = false;
                loadingCircle1.Visible = true;
                loadingCircle1.Active = true;
                tvTasks.Nodes.Clear();
                toolStripDropDownBtnExportAll.Enabled = false;
                try
                {
                    thdRefresh = new Thread(new ParameterizedThreadStart(RefreshMethod));
                    // Copies the UI culture so that resource strings fetched on the worker thread
                    // use the same language as the window.
                    thdRefresh.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    thdRefresh.Name = "Refresh";
                    thdRefresh.Start(refresh);
                }
                catch (Exception ex)
                {
                    // Catches only failures to create or start the thread. Query errors are
                    // handled inside RefreshMethod. On this path the controls stay disabled and
                    // the wait cursor stays.
                    MessageBox.Show(Resource.iResource.GetString("MSGConnectionError"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    LogWrapper.Exception(ex);
                }
            }
        }

        private Thread thdRefresh;
        /// <summary>
        /// Worker-thread body: queries matching results, then builds the tree of localized category
        /// names holding one node per result. It always closes the instrument connection and calls
        /// RefreshEnd, even when the query fails or finds nothing.
        /// </summary>
        private void RefreshMethod(object param)
        {
            ATCTaskRefreshConfig o = param as ATCTaskRefreshConfig;
            iATC atc = instrument as iATC;
            List<DIResult> resultNames = new List<DIResult>();
            try
            {
                // A failing query is logged and leaves the list empty, so it is reported the same
                // way as a query that returns no matches.
                resultNames = atc.GetQueryResults(o.ResultConditions);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            if (resultNames.Count > 0)
            {
                foreach (var item in resultNames)
                {
                    TreeNode categorysNode = new TreeNode(GetDUTName(item.Category));
                    // The node Name is the localized category text, so categories are matched by
                    // display text. Two categories that localize to the same text share one node.
                    categorysNode.Name = GetDUTName(item.Category);
                    // The Invoke inside runs synchronously, so the category node already exists
                    // when the Find on the next line runs.
                    AddNodeIfNotExistName(tvTasks.Nodes, categorysNode);
                    TreeNode[] arr = tvTasks.Nodes.Find(GetDUTName(item.Category), false);
                    // Skips the result if the category node cannot be found.
                    if (arr.Length <= 0)
                    {
                        continue;
                    }
                    TreeNode node = new TreeNode(GetDIResultShowName(item));
                    node.Name = GetDIResultShowName(item);
                    // The result Id in Tag is what de-duplication and deletion use. The display
                    // name can repeat, the Tag cannot.
                    node.Tag = item.Id;
                    AddNodeIfNotExistName_DUT(arr[0].Nodes, node);
                }
            }
            else
            {
                toolStripStatusLabel1.Text = GetLangResourcesShowStr("NoQualifiedDataWasFound");
            }
            // Closes the connection on both the success and the empty path, before the UI is
            // restored.
            atc.Close();
            RefreshEnd(this);
        }

        /// <summary>
        /// Adds Node only if no node in BodyNodes (one level, not recursive) already has the same
        /// Name. The check and the add run together on the UI thread through a blocking Invoke.
        /// </summary>
        private void AddNodeIfNotExistName(TreeNodeCollection BodyNodes, TreeNode Node)
        {
            this.Invoke(new MethodInvoker(delegate ()
            {
                if (BodyNodes.Find(Node.Name, false).Length == 0)
                {
                    BodyNodes.Add(Node);
                }
            }
              ));
        }

        /// <summary>
        /// Adds a result node only when no sibling's Tag equals its Tag. Every existing child must
        /// have a non-null Tag; the nodes RefreshMethod adds always carry the result Id.
        /// </summary>
        private void AddNodeIfNotExistName_DUT(TreeNodeCollection BodyNodes, TreeNode Node)
        {
            this.Invoke(new MethodInvoker(delegate ()
            {
                var isExists = false;
                foreach (TreeNode item in BodyNodes)
                {
                    if (item.Tag.Equals(Node.Tag))
                    {
                        isExists = true;
                        break;
                    }
                }
                if (!isExists)
                {
                    BodyNodes.Add(Node);
                }
            }
              ));
        }

        /// <summary>
        /// 返回此仪器的设备名字
        /// </summary>
        /// <returns></returns>
        public string GetDUTName(InstrumentCategory Category)
        {
            switch (Category)
            {
                case InstrumentCategory.BimetallicThermometer:
                    return GetLangResourcesShowStr("BimetallicThermometer");
                case InstrumentCategory.DigitalThermometer:
                    return GetLangResourcesShowStr("DigitalThermometer");
                case InstrumentCategory.FilledSystemThermometer:
                    return GetLangResourcesShowStr("FilledSystemThermometer");
                case InstrumentCategory.LiquidInGlassThermometer:
                    return GetLangResourcesShowStr("LiquidInGlassThermometer");
                case InstrumentCategory.RTD:
                    return GetLangResourcesShowStr("RTD");
                case InstrumentCategory.SurfaceThermometer:
                    return GetLangResourcesShowStr("SurfaceThermometer");
                case InstrumentCategory.Switch:
                    return GetLangResourcesShowStr("Switch");
                case InstrumentCategory.TC:
                    return GetLangResourcesShowStr("TC");
                case InstrumentCategory.TemperatureController:
                    return GetLangResourcesShowStr("TemperatureController");
                case InstrumentCategory.Thermistor:
                    return GetLangResourcesShowStr("Thermistor");
                case InstrumentCategory.ThermometersForTransformerWindings:
                    return GetLangResourcesShowStr("ThermometersForTransformerWindings");
                case InstrumentCategory.Transmitter:
                    return GetLangResourcesShowStr("Transmitter");
                default:
                    return GetLangResourcesShowStr("Unkown");

            }
        }


        /// <summary>
        /// Thin wrapper over the resource lookup. It returns whatever iResource gives for the key.
        /// </summary>
        private string GetLangResourcesShowStr(string resource)
        {
            resource = iResource.GetString(resource);
            return resource;
        }
        /// <summary>
        /// Builds the label DUTName_timestamp_type, with the timestamp to milliseconds and the type
        /// as the localized AsFound or AsLeft. Any ResultType other than AsFound is labelled
        /// AsLeft. An empty DUTName drops the leading part and its underscore. A null result gives
        /// "".
        /// </summary>
        public string GetDIResultShowName(ATC.Documenting.Serialization.DIResults.DIResult dir)
        {
            if (dir == null)
            {
                return "";
            }
            string type = dir.ResultType == (byte)TResultType.AsFound ? GetLangResourcesShowStr("AsFound") : GetLangResourcesShowStr("AsLeft");
            if (!String.IsNullOrEmpty(dir.DUTName))
            {
                return dir.DUTName + "_" + dir.ExecuteDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "_" + type;
            }
            else
            {
                return dir.ExecuteDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "_" + type;
            }
        }


        #region Invoke

        /// <summary>
        /// Standard marshalling: called off the UI thread, it re-invokes itself synchronously on
        /// the UI thread with the same arguments.
        /// </summary>
        private void TreeViewRootAdd(object sender, TreeNode data)//在主线程中的执行代码，添加Root的树结点
        {
            if (tvTasks.InvokeRequired)
            {
                TreeViewAddEventHandle eventHandle = new TreeViewAddEventHandle(TreeViewRootAdd);
                this.Invoke(eventHandle, new object[] { sender, data });
            }
            else
            {
                tvTasks.Nodes.Add(data);
            }
        }
        /// <summary>
        /// Adds under the currently selected node, so a node must be selected when this reaches the
        /// UI thread.
        /// </summary>
        private void TreeViewSelectedAdd(object sender, TreeNode data)//在主线程中的执行代码，添加Selected的树结点
        {
            if (tvTasks.InvokeRequired)
            {
                TreeViewAddEventHandle eventHandle = new TreeViewAddEventHandle(TreeViewSelectedAdd);
                this.Invoke(eventHandle, new object[] { sender, data });
            }
            else
            {
                tvTasks.SelectedNode.Nodes.Add(data);
            }
        }

        /// <summary>
        /// Re-invokes itself on the UI thread if needed, then undoes the loading state set by
        /// btnTaskRefresh_Click.
        /// </summary>
        private void RefreshEnd(object sender)
        {
            if (tvTasks.InvokeRequired)
            {
                RefreshEndEventHandle eventHandle = new RefreshEndEventHandle(RefreshEnd);
                this.Invoke(eventHandle, new object[] { sender });
            }
            else
            {
                tvTasks.Visible = true;
                loadingCircle1.Visible = false;
                loadingCircle1.Active = false;
                this.tabPanelTask.Enabled = true;
                // Reattached before the selection changes below, so selecting the first result
                // fires the handler and shows its details.
                tvTasks.AfterSelect += tvTasks_AfterSelect;
                if (tvTasks.Nodes.Count > 0)
                {
                    // Selects the first category first, so something is selected even when that
                    // category has no children.
                    tvTasks.SelectedNode = tvTasks.Nodes[0];
                    for (int i = 0; i < tvTasks.Nodes.Count; i++)
                    {
                        int count = tvTasks.Nodes[i].Nodes.Count;
                        TreeNode thisNode = tvTasks.Nodes[i];
                        // Appends the child count, e.g. a category with 3 results shows "RTD(3)".
                        // Name is not changed, so a later Find by Name still matches.
                        thisNode.Text = thisNode.Text + "(" + count + ")";
                    }
                    tvTasks.Nodes[0].Expand();
                    if (tvTasks.Nodes[0].Nodes.Count > 0)
                    {
                        tvTasks.SelectedNode = tvTasks.Nodes[0].Nodes[0];
                    }
                    tvTasks.Nodes[0].EnsureVisible();
                }
                this.Cursor = Cursors.Default;
                if (tvTasks.Nodes != null && tvTasks.Nodes.Count > 0)
                {
                    // The "Ready" status is set only when the tree has nodes. On an empty result
                    // it keeps the text that RefreshMethod set.
                    toolStripStatusLabel1.Text = Resource.iResource.GetString("Ready");
                }
                // Delete all and Export all are turned on only if at least one category has a
                // result. This method does not re-enable single Delete or Export.
                foreach (var item in tvTasks.Nodes)
                {
                    TreeNode node = item as TreeNode;
                    if (node.Nodes.Count > 0)
                    {
                        this.btnTaskDeleteAll.Enabled = true;
                        toolStripDropDownBtnExportAll.Enabled = true;
                        break;
                    }
                }
            }
        }
        #endregion


        #region  Menu
        /// <summary>
        /// On a result node whose parent has a Tag, selection moves up to that parent and its
        /// children are cleared. Category nodes built by RefreshMethod have no Tag, so for those
        /// trees the selected result's own children are cleared instead. A root node starts
        /// RefreshTasks on a thread.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvTasks.SelectedNode != null)
            {
                if (tvTasks.SelectedNode.Parent != null)
                {
                    if (tvTasks.SelectedNode.Parent.Tag != null)
                    {
                        tvTasks.SelectedNode = tvTasks.SelectedNode.Parent;
                        tvTasks.SelectedNode.Nodes.Clear();
                        // new Guid throws FormatException unless the Tag's text is in a GUID
                        // format.
                        Guid id = new Guid(tvTasks.SelectedNode.Tag.ToString());
                        tvTasks.SelectedNode.ExpandAll();
                    }
                    else
                    {
                        tvTasks.SelectedNode.Nodes.Clear();
                        Guid id = new Guid(tvTasks.SelectedNode.Tag.ToString());
                        tvTasks.SelectedNode.ExpandAll();
                    }
                }
                else
                {
                    this.tabPanelTask.Enabled = false;
                    Thread trds = new Thread(new ParameterizedThreadStart(RefreshTasks));
                    trds.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    trds.Name = "RefreshTask";
                    this.Cursor = Cursors.WaitCursor;
                    // Passes the form only as the start parameter; RefreshTasks immediately
                    // marshals back to the UI thread.
                    trds.Start(this);
                }

            }
        }


        /// <summary>
        /// This runs on a worker thread and reads and changes tree nodes, the cursor and the panel
        /// through Invoke.
        /// </summary>
        private void RefreshTasks(object sender)
        {
            if (this.InvokeRequired)
            {
                // The worker hands the whole body to the UI thread and returns, so everything
                // after this runs on the UI thread.
                this.Invoke(new Action<object>(RefreshTasks), sender);
                return;
            }
            // Needs a selected node. The menu handler started this only when a root node was
            // selected.
            if (tvTasks.SelectedNode.Nodes.Count > 0)
            {
                // Detached while selection moves through each child, so the selection handler does
                // not fire for each one.
                this.tvTasks.AfterSelect -= this.tvTasks_AfterSelect;
                foreach (TreeNode item in tvTasks.SelectedNode.Nodes)
                {
                    tvTasks.SelectedNode = item;
                    tvTasks.SelectedNode.Nodes.Clear();
                    Guid id = new Guid(item.Tag.ToString());
                }
                // The cursor is reset only when the node had children. The panel below is
                // re-enabled in both cases.
                this.Cursor = Cursors.Default;
                this.tvTasks.AfterSelect += this.tvTasks_AfterSelect;
            }
            this.tabPanelTask.Enabled = true;
        }
        #endregion

        private void btnTaskDelete_Click(object sender, EventArgs e)
        {
            Delete(false);
        }
        /// <summary>
        /// Asks for confirmation, then deletes on the device first and changes the tree only if the
        /// device reports success. Both paths need a selected node, even for delete all.
        /// </summary>
        public void Delete(bool IsDeleteAll)
        {
            if (tvTasks.SelectedNode != null && tvTasks.SelectedNode.Nodes != null)
            {
                if (MessageBox.Show(GetLangResourcesShowStr("ConfirmDeletion"), GetLangResourcesShowStr("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    iATC atc = instrument as iATC;
                    bool result = false;
                    if (!IsDeleteAll)
                    {
                        List<TreeNode> NodeList = new List<TreeNode>();
                        List<string> ids = new List<string>();

                        NodeList.Add(tvTasks.SelectedNode as TreeNode);

                        // Only nodes with a Tag give ids. A selected category node with no Tag
                        // sends an empty id array.
                        ids.AddRange(NodeList.FindAll(a => a.Tag != null).Select(b => b.Tag.ToString()));
                        // The result object's IsCorrect flag is taken as the outcome of the delete
                        // on the device.
                        var rs = atc.DeviceInstance.DeleteResults(ids.ToArray());
                        result = rs.IsCorrect;
                    }
                    else
                    {
                        var rs = atc.DeviceInstance.DeleteAllResults();
                        result = rs.IsCorrect;
                    }

                    if (result)
                    {
                        // A selected root or Delete all clears the whole tree, not just that category.
                        if ((tvTasks.SelectedNode.Parent == null) || IsDeleteAll)
                        {
                            tvTasks.Nodes.Clear();
                        }
                        else
                        {
                            // Removes only the deleted result node. The "(n)" count appended to
                            // the parent's text is not recomputed here.
                            tvTasks.SelectedNode.Parent.Nodes.Remove(tvTasks.SelectedNode);
                            tvTasks.Refresh();
                        }

                    }
                    // Shown on both outcomes; the text and icon depend on the device's result.
                    MessageBox.Show(result ? GetLangResourcesShowStr("DeleteSuccess") : GetLangResourcesShowStr("DeleteFailed"), GetLangResourcesShowStr("Message_Info"), MessageBoxButtons.OK, result ? MessageBoxIcon.Information : MessageBoxIcon.Error);

                }
            }
        }



        /// <summary>
        /// Same confirmation and device call as single delete, but deletes every result and then
        /// clears the whole tree.
        /// </summary>
        private void btnTaskDeleteALL_Click(object sender, EventArgs e)
        {
            Delete(true);
        }
        #endregion

    }

}
