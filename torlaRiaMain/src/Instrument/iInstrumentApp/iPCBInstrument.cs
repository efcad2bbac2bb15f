/*
 * Builds the window for a PCB instrument and its task-results tab. The constructor titles the form
 * and applies a colour theme: SetStyle picks a base RGB and halo colour, and SetBase walks the
 * controls on panel1 to derive tab, panel and button colours from that base. A refresh runs in
 * stages. The user confirms a PCBTaskRefreshConfig dialog, then a worker thread queries results
 * from the instrument. The worker builds a two-level tree of localized category roots, each
 * holding one child per result tagged with its Id, and marshals every change through Invoke.
 * RefreshEnd then restores the UI on the form's thread. tvTasks.AfterSelect is detached while the
 * tree is rebuilt or reselected in code and is attached again afterwards. Delete sends either the
 * selected result's Id or a delete-all request to the device and prunes the tree only when the
 * response reports success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using RibbonStyle;
using System.Threading;
using System.Linq;
using System.Globalization;
using torlaRia.Main.Device.Management;
using Selbera.Comm.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPC2.Task;
using Selbera.Comm.Devices.PCB;
using Selbera.Comm.Devices.PCB.Task.Serialization;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.PCB.Task.Serialization.TaskResults.QueryResult;
using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Comm.Devices.PCB.Task.Serialization.TaskResults.Result;
using Selbera.Comm.Devices.PCB.Task;
using Selbera.Comm.Serivices.PCB.Task;
using System.Diagnostics;
using torlaRia.Main.Instrument.iDevice;
using torlaRia.Main.Instrument;
using torlaRia.Main.Resource;
using Selbera.NPOI.HSSF.UserModel;
using Selbera.NPOI.HPSF;
using Selbera.NPOI.SS.UserModel;
using System.Reflection;
using NLog;
using Selbera.Comm.Devices.PCB.Task.Serialization.DataLoggerOutput;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class IPCBInstrument : Form
    {
        /// <summary>
        /// Display name shown in the title: the profile's "GaugeName" entry for this serial number,
        /// or the serial number itself when that entry is empty.
        /// </summary>
        private string gaugeName;
        /// <summary>
        /// Worker thread that runs RefreshMethod. A new one is created for each confirmed refresh.
        /// </summary>
        private Thread thdRefresh;
        private Thread thdSelected;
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
        private TabStripPage tabStripPage3;
        private GroupBox groupBox2;
        private LinkLabel lblFirmwareFile;
        private Label lblFirmwareSize;
        private Label label8;
        private Label lblFirmwareCreateTime;
        private Label label7;
        private Label lblFirmwareVersion;
        private Label label5;
        private Label label6;
        private TabPanel lblVersion;
        private RibbonButton btnUpgradeStop;
        private RibbonButton btnUpgradeGo;
        private Label lblNoteR;
        private Label lblCompany;
        private RibbonButton rbtnCustomName;
        private TabPanel tabPanel1;
        private TabPanel tabPanel4;
        private TabPanel tabPanelTask;
        private RibbonButton btnTaskExport;
        private RibbonButton btnTaskDeleteAll;
        private RibbonButton btnTaskDelete;
        private RibbonButton btnTaskRefresh;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private TabStripPage tabStripPage4;
        private TabPanel tabPanel2;
        private TabStrip tabInstrument;
        private Tab tabTask;
        private TabStripPage tabStripPage1;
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
        private TabStripPage tabStripPage2;
        private Panel panel1;
        private TabPageSwitcher tabPageSwitcher1;
        private GroupBox groupBox1;
        private TabPanel tabPanelDataLogger;
        private RibbonButton btnDataLoggerExport;
        private RibbonButton btnDataLoggerDeleteALL;
        private RibbonButton btnDataLoggerDelete;
        private RibbonButton btnDataLoggerRefresh;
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
        private Tab tabDataLogger;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadingCircle1;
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
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadingCircle2;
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
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadingCircle3;

        /// <summary>
        /// Created inline, so it exists before InitializeComponent runs.
        /// </summary>
        private ToolTip toolTip1 = new ToolTip();
        /// <summary>
        /// The instrument passed to the constructor. The task code casts it to iPCB, so task
        /// operations expect a PCB-type instrument.
        /// </summary>
        iInstrument instrument = null;
        private IContainer components = null;

        /// <summary>
        /// Holds the refresh dialog from the latest Refresh click. Its ResultConditions are passed
        /// to the worker thread as the query filter.
        /// </summary>
        public PCBTaskRefreshConfig refresh { get; set; }
        public IPCBInstrument(iInstrument inst)
        {
            InitializeComponent();
            LogWrapper.Info("Method=>IPCBInstrument Message=>InitializeComponent Finished......");
            // Marks the constructing thread as a background thread, so that thread by itself does
            // not keep the process running.
            System.Threading.Thread.CurrentThread.IsBackground = true;

            // Reads the per-serial "GaugeName" entry from the profile file at
            // GlobalParameters.ProfileFilePath.
            string gaugeNameProfile = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            gaugeName = string.IsNullOrEmpty(gaugeNameProfile) ? inst.SerialNumber : gaugeNameProfile;
            // The title takes the form "Model (gaugeName)".
            this.Text = string.Format("{0} ({1})", inst.Model, gaugeName);
            instrument = inst;
            // "Azure" matches no case in SetStyle, so the form gets the default palette.
            SetStyle("Azure");
        }

        /// <summary>
        /// Ignores the selected index and always re-applies the default palette through "Azure".
        /// </summary>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetStyle("Azure");
        }

        /// <summary>
        /// Maps a theme name to a form BackColor, a base RGB triple and a halo colour, then hands
        /// them to SetBase. Names not listed, including "Azure", fall to the default branch. Only
        /// "Dark" and "Nature" use the local Border variable; the other cases pass their halo
        /// colour directly.
        /// </summary>
        public void SetStyle(string Name)
        {

            Color Border = Color.White;
            switch (Name)
            {
                case "Dark":
                    BackColor = Color.FromArgb(88, 77, 69);
                    Border = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, Border);
                    break;

                case "Nature":
                    BackColor = Color.FromArgb(78, 127, 52);
                    Border = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, Border);
                    break;

                case "Dawn":
                    BackColor = Color.FromArgb(177, 108, 45);
                    SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;

                case "Corn":
                    BackColor = Color.FromArgb(230, 193, 106);
                    SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;

                case "Chocolate":
                    BackColor = Color.FromArgb(87, 54, 34);
                    SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;

                case "Navy":
                    BackColor = Color.FromArgb(88, 121, 169);
                    SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;

                case "Ice":
                    BackColor = Color.FromArgb(235, 243, 236);
                    SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));
                    break;

                case "Vanilla":
                    BackColor = Color.FromArgb(233, 243, 213);
                    SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));
                    break;

                case "Canela":
                    BackColor = Color.FromArgb(235, 226, 197);
                    SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));
                    break;

                case "Cake":
                    BackColor = Color.FromArgb(235, 213, 197);
                    SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));
                    break;

                default:
                    // Default theme: BackColor (191,219,255) with base (215,227,242) and halo
                    // (254,209,94).
                    BackColor = Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }

        }
        /// <summary>
        /// Derives every themed colour from the base RGB by fixed offsets. Color.FromArgb throws
        /// ArgumentException when a component leaves 0..255, so the try/catch pairs fall back to
        /// near-white or near-black. For the default base (215,227,242), the strip BaseColor is
        /// (219,230,245) and the strip BackColor is (191,219,254). The tab fore colour is
        /// (119,136,156), because the base's brightness is about 0.90.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            // Suspends layout so the many colour changes do not trigger repeated layout passes.
            // ResumeLayout(false) below resumes without forcing an immediate layout.
            this.SuspendLayout();
            foreach (Control ctrl in this.panel1.Controls)
            {
                // Exact type comparison, so subclasses of TabStrip, TabPageSwitcher, TabStripPage,
                // TabPanel or RibbonButton are not themed. Only direct children of panel1, and the
                // nested levels walked below, are visited.
                if (typeof(TabStrip) == ctrl.GetType())
                {
                    ((TabStripProfessionalRenderer)((TabStrip)ctrl).Renderer).HaloColor = HaloColor;
                    ((TabStripProfessionalRenderer)((TabStrip)ctrl).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    for (int i = 0; i < ((TabStrip)ctrl).Items.Count; i++)
                    {
                        Tab ttt = (Tab)((TabStrip)ctrl).Items[i];
                        // GetBrightness is the HSL lightness, (max+min)/2/255. For "Dark", base
                        // (87,61,53) gives (87+53)/2/255 ≈ 0.27, so text is lightened by
                        // (+76,+71,+66) to (163,132,119). Bases at 0.5 or above are darkened by
                        // (-96,-91,-86) instead.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try
                            {
                                // Can overflow even on a dark base. For example, (200,0,0) has
                                // brightness about 0.39, but 200+76 = 276 throws, so the catch
                                // uses (250,250,250).
                                ttt.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch
                            {
                                ttt.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            try
                            {
                                // Can underflow on a light base. For example, (90,255,255) would
                                // give a negative red, so the catch uses (10,10,10).
                                ttt.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                ttt.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }

                    }
                    // Strip background offset: red -24, green -8, blue +12. The default base gives
                    // (191,219,254).
                    ctrl.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }

                // The page switcher gets the same background as the strip. Its TabStripPage
                // children and their TabPanels are themed through three nested levels.
                if (typeof(TabPageSwitcher) == ctrl.GetType())
                {
                    ctrl.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control ctrl2 in ctrl.Controls)
                    {
                        if (typeof(TabStripPage) == ctrl2.GetType())
                        {
                            ((TabStripPage)ctrl2).BaseColor = Color.FromArgb(R, G, B);
                            ((TabStripPage)ctrl2).BaseColorOn = Color.FromArgb(R, G, B);
                            foreach (Control ctrl3 in ctrl2.Controls)
                            {
                                if (typeof(TabPanel) == ctrl3.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            ctrl3.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            ctrl3.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            ctrl3.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            ctrl3.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    ((TabPanel)ctrl3).BaseColor = Color.FromArgb(R, G, B);
                                    ((TabPanel)ctrl3).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);

                                    // Only RibbonButtons that sit directly inside a TabPanel are
                                    // recoloured. Their InfoColor is the unmodified base, and
                                    // their ForeColor follows the same light/dark rule as the
                                    // tabs.
                                    foreach (Control ctrl4 in ctrl3.Controls)
                                    {
                                        if (typeof(RibbonButton) == ctrl4.GetType())
                                        {
                                            ((RibbonButton)ctrl4).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonButton newButton = ((RibbonButton)ctrl4);
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    newButton.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    newButton.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    newButton.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    newButton.ForeColor = Color.FromArgb(10, 10, 10);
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
            this.ResumeLayout(false);
        }


        #region tabtask
        /// <summary>
        /// Runs only when the refresh dialog returns OK. It clears the tree, disables the task
        /// controls, shows the loading spinner, and starts RefreshMethod on a named thread with the
        /// dialog as its argument. RefreshEnd undoes these UI changes when the worker finishes.
        /// </summary>
        private void btnTaskRefresh_Click(object sender, EventArgs e)
        {
            refresh = new PCBTaskRefreshConfig();
            if (refresh.ShowDialog() == DialogResult.OK)
            {
                // Detached so that nodes added and selected during the rebuild do not raise the
                // selection handler. RefreshEnd attaches it again.
                tvTasks.AfterSelect -= new TreeViewEventHandler(tvTasks_AfterSelect);
                toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("Refreshing");
                UnLoadTask();
                tabPanelTask.Enabled = false;
                btnTaskDelete.Enabled = false;
                btnTaskDeleteAll.Enabled = false;
                btnTaskExport.Enabled = false;
                Cursor = Cursors.WaitCursor;
                tvTasks.Visible = false;
                loadingCircle1.Visible = true;
                loadingCircle1.Active = true;
                tvTasks.Nodes.Clear();
                toolStripDropDownBtnExportAll.Enabled = false;

                try
                {
                    thdRefresh = new Thread(RefreshMethod);
                    // Copies the UI culture so that iResource strings produced on the worker, such
                    // as category names, match the form's language.
                    thdRefresh.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    thdRefresh.Name = "Refresh";
                    thdRefresh.Start(refresh);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGConnectionError"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    LogWrapper.Exception(ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Worker body. It queries the results matching ResultConditions and files each one under a
        /// root named by its localized category. The instrument is closed and RefreshEnd is called
        /// whether or not the query threw, because both follow the try/catch. Two results in the
        /// same category yield one root with two children.
        /// </summary>
        private void RefreshMethod(object param)
        {
            PCBTaskRefreshConfig ref_config = param as PCBTaskRefreshConfig;
            iPCB instPCB = instrument as iPCB;
            try
            {
                List<DIResult> results = new List<DIResult>();
                results = instPCB.GetQueryResults(ref_config.ResultConditions);
                if (results.Count > 0)
                {
                    foreach (DIResult di in results)
                    {
                        // Root Name and Text are both the localized category. Name is the key that
                        // AddNodeIfNotExistName and Nodes.Find use, so roots are unique per
                        // category name.
                        TreeNode RootNode = new TreeNode(GetDUTName(di.Category));
                        RootNode.Name = GetDUTName(di.Category);
                        AddNodeIfNotExistName(tvTasks.Nodes, RootNode);
                        // Looked up again after the add, because when a root with this name
                        // already exists, the new RootNode is discarded and the existing one must
                        // be used.
                        TreeNode[] node = tvTasks.Nodes.Find(GetDUTName(di.Category), false);
                        if (node.Length > 0)
                        {
                            TreeNode SubNode = new TreeNode(GetDIResultShowName(di));
                            SubNode.Name = GetDIResultShowName(di);
                            // The child's Tag holds the result Id. Delete and the refresh menu
                            // read it back, and duplicate children are detected by this Tag, not
                            // by their display name.
                            SubNode.Tag = di.Id;
                            AddNodeIfNotExistName_DUT(node[0].Nodes, SubNode);
                        }
                    }
                }
                else
                {
                    toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("NoQualifiedDataWasFound");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            // Runs after both success and a caught exception.
            instPCB.Close();
            RefreshEnd(this);
        }

        /// <summary>
        /// Runs on the form's thread through a blocking Invoke, so the worker waits until the node
        /// is added. The match is by Name among direct children only.
        /// </summary>
        private void AddNodeIfNotExistName(TreeNodeCollection BodyNodes, TreeNode Node)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                if (BodyNodes.Find(Node.Name, false).Length == 0)
                {
                    BodyNodes.Add(Node);
                }

            }));

        }

        /// <summary>
        /// Duplicate test by Tag using Equals, so two results with the same display name but
        /// different Ids both appear. Every existing node in BodyNodes must have a non-null Tag,
        /// which holds for the result children created in RefreshMethod.
        /// </summary>
        private void AddNodeIfNotExistName_DUT(TreeNodeCollection BodyNodes, TreeNode Node)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                bool find_flag = false;
                foreach (TreeNode node in BodyNodes)
                {
                    if (node.Tag.Equals(Node.Tag))
                    {
                        find_flag = true;
                        break;
                    }
                }
                if (!find_flag)
                {
                    BodyNodes.Add(Node);
                }
            }));

        }

        /// <summary>
        /// Maps a category to its localized resource string. Categories not listed return the
        /// "Unkown" resource string, so they all share one root.
        /// </summary>
        public string GetDUTName(InstrumentCategory Category)
        {
            switch (Category)
            {
                case InstrumentCategory.BimetallicThermometer:
                    return iResource.GetString("BimetallicThermometer");
                case InstrumentCategory.DigitalThermometer:
                    return iResource.GetString("DigitalThermometer");
                case InstrumentCategory.FilledSystemThermometer:
                    return iResource.GetString("FilledSystemThermometer");
                case InstrumentCategory.LiquidInGlassThermometer:
                    return iResource.GetString("LiquidInGlassThermometer");
                case InstrumentCategory.RTD:
                    return iResource.GetString("RTD");
                case InstrumentCategory.SurfaceThermometer:
                    return iResource.GetString("SurfaceThermometer");
                case InstrumentCategory.Switch:
                    return iResource.GetString("Switch");
                case InstrumentCategory.TC:
                    return iResource.GetString("TC");
                case InstrumentCategory.TemperatureController:
                    return iResource.GetString("TemperatureController");
                case InstrumentCategory.Thermistor:
                    return iResource.GetString("Thermistor");
                case InstrumentCategory.ThermometersForTransformerWindings:
                    return iResource.GetString("ThermometersForTransformerWindings");
                case InstrumentCategory.Transmitter:
                    return iResource.GetString("Transmitter");
                case InstrumentCategory.DoubleContactSwitch:
                    return iResource.GetString("DoubleContactSwitch");
                case InstrumentCategory.RTDDialGaugeThermometer:
                    return iResource.GetString("RTDDialGaugeThermometer");
                default:
                    return iResource.GetString("Unkown");
            }
        }

        /// <summary>
        /// Builds the child label as "DUTName_yyyy-MM-dd HH:mm:ss.fff_AsFound". It drops the
        /// DUTName part when that is null or empty, and returns "" for a null result. Any
        /// ResultType other than AsFound is labelled AsLeft.
        /// </summary>
        public string GetDIResultShowName(DIResult dir)
        {
            if (dir != null)
            {
                string strResult = dir.ResultType == (byte)TResultType.AsFound ? torlaRia.Main.Resource.iResource.GetString("AsFound") : torlaRia.Main.Resource.iResource.GetString("AsLeft");
                if (!string.IsNullOrEmpty(dir.DUTName))
                {
                    // Milliseconds are included, so results executed within the same second still
                    // get distinct labels.
                    return dir.DUTName + "_" + dir.ExecuteDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "_" + strResult;
                }
                else
                {
                    return dir.ExecuteDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "_" + strResult;
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Standard marshal-to-UI pattern: called off the form's thread, it re-invokes itself
        /// synchronously, and on the form's thread it appends a root node.
        /// </summary>
        private void TreeViewRootAdd(object sender, TreeNode data)
        {
            if (tvTasks.InvokeRequired == true)
            {
                TreeViewAddEventHandle TreeViewHandle = new TreeViewAddEventHandle(TreeViewRootAdd);
                this.Invoke(TreeViewHandle, new object[] { sender, data });
            }
            else
            {
                tvTasks.Nodes.Add(data);
            }
        }

        /// <summary>
        /// Same pattern as TreeViewRootAdd, but it adds under the current selection, so
        /// tvTasks.SelectedNode must be non-null when the add runs.
        /// </summary>
        private void TreeViewSelectedAdd(object sender, TreeNode data)
        {
            if (tvTasks.InvokeRequired == true)
            {
                TreeViewAddEventHandle TreeViewHandle = new TreeViewAddEventHandle(TreeViewSelectedAdd);
                this.Invoke(TreeViewHandle, new object[] { sender, data });
            }
            else
            {
                tvTasks.SelectedNode.Nodes.Add(data);
            }
        }

        /// <summary>
        /// Restores the task UI after a refresh, marshalling itself onto the form's thread first.
        /// It selects the first child of the first root, so the user lands on a result.
        /// </summary>
        private void RefreshEnd(object sender)
        {
            if (tvTasks.InvokeRequired == true)
            {
                RefreshEndEventHandle refeshEndEvent = new RefreshEndEventHandle(RefreshEnd);
                this.Invoke(refeshEndEvent, new object[] { sender });
            }
            else
            {
                tvTasks.Visible = true;
                loadingCircle1.Visible = false;
                loadingCircle1.Active = false;
                tabPanelTask.Enabled = true;
                // Re-attached before the selections below, so those programmatic selections do
                // raise tvTasks_AfterSelect.
                tvTasks.AfterSelect += new TreeViewEventHandler(tvTasks_AfterSelect);
                if (tvTasks.Nodes.Count > 0)
                {
                    tvTasks.SelectedNode = tvTasks.Nodes[0];
                    for (int i = 0; i < tvTasks.Nodes.Count; i++)
                    {
                        int j = tvTasks.Nodes[i].Nodes.Count;
                        TreeNode tn = tvTasks.Nodes[i];
                        // Appends the child count to the display text only. A root with 3 results
                        // reads "RTD(3)", while its Name stays "RTD", so Find-by-Name lookups are
                        // unaffected.
                        tn.Text = tn.Text + "(" + j.ToString() + ")";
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
                    toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("Ready");
                }
                // Delete-all and export-all are enabled only when at least one root has a child.
                // An empty result set leaves them disabled from the refresh click.
                foreach (TreeNode node in tvTasks.Nodes)
                {
                    if (node.Nodes.Count > 0)
                    {
                        btnTaskDeleteAll.Enabled = true;
                        toolStripDropDownBtnExportAll.Enabled = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Three cases: a node whose parent has a Tag moves the selection to that parent and clears
        /// its children; a result node clears its own children; a root node starts RefreshTasks on
        /// a thread with the task panel disabled. Root nodes have a null Tag, so the first branch
        /// applies only to nodes nested deeper than result level.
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
                        // new Guid requires Tag to hold a GUID-formatted string and throws
                        // FormatException otherwise.
                        Guid guid = new Guid(tvTasks.SelectedNode.Tag.ToString());
                        tvTasks.SelectedNode.ExpandAll();
                    }
                    else
                    {
                        tvTasks.SelectedNode.Nodes.Clear();
                        Guid guid = new Guid(tvTasks.SelectedNode.Tag.ToString());
                        tvTasks.SelectedNode.ExpandAll();
                    }
                }
                else
                {
                    tabPanelTask.Enabled = false;
                    Thread thdRefreshTask = new Thread(RefreshTasks);
                    thdRefreshTask.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    thdRefreshTask.Name = "RefreshTask";
                    this.Cursor = Cursors.WaitCursor;
                    // The thread immediately re-invokes RefreshTasks onto the form's thread, so
                    // all the work below happens there.
                    thdRefreshTask.Start(this);
                }
            }
        }

        /// <summary>
        /// This runs on a separate thread and touches tvTasks through Invoke.
        /// </summary>
        private void RefreshTasks(object sender)
        {
            // The whole method body is marshalled to the form's thread with a blocking Invoke,
            // rather than just individual tree calls.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<object>(RefreshTasks), sender);
                return;
            }
            if (tvTasks.SelectedNode.Nodes.Count > 0)
            {
                tvTasks.AfterSelect -= new TreeViewEventHandler(tvTasks_AfterSelect);
                // Enumerates the root's child collection captured at loop start. Changing
                // SelectedNode inside the loop does not change what is iterated, and the detached
                // AfterSelect keeps these selections silent.
                foreach (TreeNode nodes in tvTasks.SelectedNode.Nodes)
                {
                    tvTasks.SelectedNode = nodes;
                    tvTasks.SelectedNode.Nodes.Clear();
                    Guid guid = new Guid(nodes.Tag.ToString());
                }
                this.Cursor = Cursors.Default;
                tvTasks.AfterSelect += new TreeViewEventHandler(tvTasks_AfterSelect);
            }
            tabPanelTask.Enabled = true;
        }

        /// <summary>
        /// Deletes only the selected node's result.
        /// </summary>
        private void btnTaskDelete_Click(object sender, EventArgs e)
        {
            Delete(false);
        }

        /// <summary>
        /// Asks for confirmation, then sends either the selected node's Tag as a single Id or a
        /// delete-all request to the device. The tree is pruned only if response.IsCorrect is true,
        /// and a success or failure message is shown either way.
        /// </summary>
        public void Delete(bool IsDeleteAll)
        {
            if ((tvTasks.SelectedNode != null) && (tvTasks.SelectedNode.Nodes != null))
            {
                DialogResult dr = MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("ConfirmDeletion"), torlaRia.Main.Resource.iResource.GetString("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (dr == DialogResult.Yes)
                {
                    iPCB pcb = instrument as iPCB;
                    bool deleted = false;

                    if (!IsDeleteAll)
                    {
                        List<TreeNode> tmpList = new List<TreeNode>();
                        List<string> ids = new List<string>();
                        tmpList.Add(tvTasks.SelectedNode);
                        // Nodes with a null Tag are filtered out, so a selected root node produces
                        // an empty Id array.
                        ids.AddRange(tmpList.FindAll(a => a.Tag != null).Select(n => n.Tag.ToString()));
                        // The instrument's DeviceInstance is cast directly to PCBBase, so an
                        // instance of any other type throws InvalidCastException here.
                        iResponse response = ((PCBBase)pcb.DeviceInstance).DeleteResults(ids.ToArray());
                        deleted = response.IsCorrect;
                    }
                    else
                    {
                        iResponse response = ((PCBBase)pcb.DeviceInstance).DeleteAllResults();
                        deleted = response.IsCorrect;
                    }
                    if (deleted)
                    {
                        // A selected root, or a delete-all, clears the whole tree. A selected
                        // result removes only its own node from its parent.
                        if ((tvTasks.SelectedNode.Parent == null) || IsDeleteAll)
                        {
                            tvTasks.Nodes.Clear();
                        }
                        else
                        {
                            tvTasks.SelectedNode.Parent.Nodes.Remove(tvTasks.SelectedNode);
                            tvTasks.Refresh();
                        }
                    }
                    MessageBox.Show(deleted ? torlaRia.Main.Resource.iResource.GetString("DeleteSuccess") : torlaRia.Main.Resource.iResource.GetString("DeleteFailed"),
                                    torlaRia.Main.Resource.iResource.GetString("Message_Info"), MessageBoxButtons.OK, deleted ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Deletes every result on the device, but it still needs a selected node because Delete
        /// checks tvTasks.SelectedNode first.
        /// </summary>
        private void btnTaskDeleteALL_Click(object sender, EventArgs e)
        {
            Delete(true);
        }

        #endregion
    }
}
