/*
 * Hosts the window for one RTC instrument: it titles the form with the instrument's model and
 * stored gauge name, paints its ribbon controls in a colour scheme, and lists the instrument's
 * stored results in a tree grouped by instrument category. A refresh takes query conditions from a
 * dialog. A worker thread then fetches the results through iRTC, adds nodes on the UI thread
 * through Invoke, closes the device and hands back to RefreshEnd, which restores the screen. The
 * tree's AfterSelect handler is detached while the tree is rebuilt and attached again in
 * RefreshEnd. The delete buttons remove results on the device first and change the tree only if
 * the device reports success.
 */
using System;
using System.Data;
using System.Threading;
using System.Xml.Serialization;
using System.Windows.Forms.Integration;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xaml;
using System.Reflection;
using RibbonStyle;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using torlaRia.Main.Resource;
using torlaRia.Main.Instrument.CachedInstrument;
using torlaRia.Main.Instrument.DBContext;
using torlaRia.Main.Instrument.WizardDevice;
using torlaRia.Main.Instrument.Print;
using torlaRia.Main.Instrument.iFunction;
using torlaRia.Main.Instrument.iUSBDevice;
using Selbera.Log;
using Selbera.Comm;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.ATCU.Task;
using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Comm.Devices.ATCU.Task.Types.Switch;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class rtcInstrument : Form
    {
        #region Global
        /// <summary>
        /// Tooltip provider owned by the form.
        /// </summary>
        private ToolTip toolTip1 = new ToolTip();
        /// <summary>
        /// Name shown in the title bar: the profile's "GaugeName" for this serial number, or the
        /// serial number itself when no name is stored.
        /// </summary>
        private string gaugeName;
        /// <summary>
        /// Instrument this window works on. The refresh and delete paths cast it to iRTC to reach
        /// the device.
        /// </summary>
        private iInstrument instrument = null;
        /// <summary>
        /// Worker thread for the current tree refresh. It is replaced each time the Refresh
        /// button's dialog returns OK.
        /// </summary>
        private Thread thdRefresh;
        private Thread thdSelected;
        #endregion /Global

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTemp7R;
        private System.Windows.Forms.Label lblTemp7;
        private System.Windows.Forms.Label lblTemp8R;
        private System.Windows.Forms.Label lblTemp8;
        private System.Windows.Forms.Label lblTemp5R;
        private System.Windows.Forms.Label lblTemp5;
        private System.Windows.Forms.Label lblTemp6R;
        private System.Windows.Forms.Label lblTemp6;
        private System.Windows.Forms.Label lblDeviceType;
        private System.Windows.Forms.Label lblDeviceTypeR;
        private System.Windows.Forms.Label lblDeviceSN;
        private System.Windows.Forms.Label lblDeviceSNR;
        private System.Windows.Forms.Label lblWeizhi;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtUpgradingLog;
        private System.Windows.Forms.Label lblWeizhiR;
        private System.Windows.Forms.Label lblDeviceName;
        private System.Windows.Forms.Label lblDeviceNameR;
        private System.Windows.Forms.Label lblNote;
        private RibbonStyle.TabStripPage tabStripPage3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.LinkLabel lblFirmwareFile;
        private System.Windows.Forms.Label lblFirmwareSize;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblFirmwareCreateTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblFirmwareVersion;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private RibbonStyle.TabPanel lblVersion;
        private RibbonStyle.RibbonButton btnUpgradeStop;
        private RibbonStyle.RibbonButton btnUpgradeGo;
        private System.Windows.Forms.Label lblNoteR;
        private System.Windows.Forms.Label lblCompany;
        private RibbonStyle.RibbonButton rbtnCustomName;
        private RibbonStyle.TabPanel tabPanel1;
        private RibbonStyle.TabPanel tabPanel4;
        private RibbonStyle.TabPanel tabPanelTask;
        private RibbonStyle.RibbonButton btnTaskExport;
        private RibbonStyle.RibbonButton btnTaskDeleteAll;
        private RibbonStyle.RibbonButton btnTaskDelete;
        private RibbonStyle.RibbonButton btnTaskRefresh;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private RibbonStyle.TabStripPage tabStripPage4;
        private RibbonStyle.TabPanel tabPanel2;
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabTask;
        private RibbonStyle.TabStripPage tabStripPage1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TreeView tvTasks;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox grpDevice;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblCompanyR;
        private System.Windows.Forms.Label lblTemp1;
        private System.Windows.Forms.Label lblTemp1R;
        private System.Windows.Forms.Label lblTemp2;
        private System.Windows.Forms.Label lblTemp2R;
        private System.Windows.Forms.Label lblTemp4;
        private System.Windows.Forms.Label lblTemp4R;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private RibbonStyle.TabStripPage tabStripPage2;
        private System.Windows.Forms.Panel panel1;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private System.Windows.Forms.GroupBox groupBox1;
        private RibbonStyle.TabPanel tabPanelDataLogger;
        private RibbonStyle.RibbonButton btnDataLoggerExport;
        private RibbonStyle.RibbonButton btnDataLoggerDeleteALL;
        private RibbonStyle.RibbonButton btnDataLoggerDelete;
        private RibbonStyle.RibbonButton btnDataLoggerRefresh;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ListView lstDataLoggerHeader;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader26;
        private System.Windows.Forms.ListView lstDataLoggerResult;
        private System.Windows.Forms.ColumnHeader columnHeader25;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private RibbonStyle.Tab tabDataLogger;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadingCircle1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.Label lblTemp3;
        private System.Windows.Forms.Label lblTemp3R;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownBtnExportAll;
        private System.Windows.Forms.ToolStripMenuItem excelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox gBoxTaskData1;
        private System.Windows.Forms.ListView lstTaskData;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblTempterature;
        private System.Windows.Forms.Label lblTempteratureR;
        private System.Windows.Forms.Label lblhumididy;
        private System.Windows.Forms.Label lblhumididyR;
        private System.Windows.Forms.Label lblOperator;
        private System.Windows.Forms.Label lblOperatorR;
        private System.Windows.Forms.Label lblExcuteDate;
        private System.Windows.Forms.Label lblExcuteDateR;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label lblReferTemp2;
        private System.Windows.Forms.Label lblReferTemp2R;
        private System.Windows.Forms.Label lblReferTemp3;
        private System.Windows.Forms.Label lblReferTemp3R;
        private System.Windows.Forms.Label lblReferName;
        private System.Windows.Forms.Label lblReferNameR;
        private System.Windows.Forms.Label lblReferSN;
        private System.Windows.Forms.Label lblReferSNR;
        private System.Windows.Forms.Label lblReferTemp1;
        private System.Windows.Forms.Label lblReferTemp1R;
        private System.Windows.Forms.Label lblReferRange;
        private System.Windows.Forms.Label lblReferRangeR;
        private System.Windows.Forms.ColumnHeader DataPath;
        private System.Windows.Forms.ColumnHeader ImagePath;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader Guid;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadingCircle2;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblreName;
        private System.Windows.Forms.Label lblreNotes;
        private System.Windows.Forms.Label lblreOperator;
        private System.Windows.Forms.Label lblTaskCustomer;
        private System.Windows.Forms.Label lblTaskName;
        private System.Windows.Forms.Label lblreStartTime;
        private System.Windows.Forms.Label lblTaskCategory;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.PictureBox pictureBox1;
        private torlaRia.Main.Instrument.iUSBDevice.LoadingCircle loadingCircle3;
        #endregion


        /// <summary>
        /// Opens the window for one instrument. It builds the controls, reads the display name from
        /// the profile and applies the default colour scheme.
        /// </summary>
        public rtcInstrument(iInstrument inst)
        {
            InitializeComponent();
            // Logged once the controls exist, so a failure later in the constructor can be placed
            // after control creation.
            LogWrapper.Info("Method=>rtcInstrument Message=>InitializeComponent Finished......");
            // Marks the calling thread as a background thread, so it alone does not keep the
            // process alive.
            Thread.CurrentThread.IsBackground = true;
            #region CellCal
            string ProFilepath = GlobalParameters.ProfileFilePath;
            // Looks up the key "GaugeName" in the section named by the instrument's serial number
            // in the profile file at GlobalParameters.ProfileFilePath.
            string gugeName = iProfile.GetValue("GaugeName", inst.SerialNumber, ProFilepath);
            // An empty or missing profile entry falls back to the serial number. For model M with
            // serial S and no stored name, the title becomes "M (S)".
            gaugeName = string.IsNullOrEmpty(gugeName) ? inst.SerialNumber : gugeName;
            this.Text = string.Format("{0} ({1})", inst.Model, gaugeName);
            this.instrument = inst;

            // "Azure" matches no case in SetStyle, so the default branch gives the light blue
            // scheme.
            SetStyle("Azure");//默认设置Azure

            #endregion
        }

        /// <summary>
        /// The selected index is not read. Every change of selection re-applies the same default
        /// scheme.
        /// </summary>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetStyle("Azure");
        }
        #region 设置RibbonUI Style  
        /// <summary>
        /// 设置RibbonUI Style  
        /// </summary>
        public void SetStyle(string Name)
        {
            // Halo colour used by the first two schemes. The other cases pass their halo colour
            // straight to SetBase.
            Color halo_color = Color.White;
            // Each case sets the form background and hands a base RGB to SetBase, which derives
            // all other ribbon colours from that base.
            switch (Name)
            {
                case "Dark":
                    this.BackColor = Color.FromArgb(88, 77, 69);
                    halo_color = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, halo_color);
                    break;
                case "Nature":
                    this.BackColor = Color.FromArgb(78, 127, 52);
                    halo_color = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, halo_color);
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

                // Reached by "Azure" and by any unknown name. Base (215, 227, 242) gives a tab
                // strip background of (191, 219, 254) and, since its brightness is about 0.90, a
                // dark fore colour of (119, 136, 156).
                default:
                    this.BackColor = Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }
        /// <summary>
        /// Recolours the ribbon from one base colour R, G, B by walking exactly three levels under
        /// panel1: TabStrip items, then TabPageSwitcher pages, then each page's TabPanels and their
        /// RibbonButtons. Types are matched exactly with GetType, so a subclass of any of these
        /// controls is skipped.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {

            // Layout is suspended so the many colour changes do not each trigger a relayout.
            // ResumeLayout at the end releases it.
            this.SuspendLayout();
            foreach (Control c in this.panel1.Controls)
            {
                // Tab strip: halo colour, a renderer base colour slightly lighter than the base
                // (R+4, G+3, B+3), then a fore colour for every tab.
                if (typeof(TabStrip) == c.GetType())
                {
                    ((TabStripProfessionalRenderer)((TabStrip)c).Renderer).HaloColor = HaloColor;
                    ((TabStripProfessionalRenderer)((TabStrip)c).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    for (int i = 0; i < ((TabStrip)c).Items.Count; i++)
                    {
                        Tab tab = (Tab)(((TabStrip)c).Items[i]);
                        // GetBrightness is (max + min) / 2 / 255. For the Dark base (87, 61, 53)
                        // this is 70/255, about 0.27, so text is lightened to (163, 132, 119).
                        // Light bases get text darkened by 96/91/86 instead.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            // Color.FromArgb throws ArgumentException when a component leaves
                            // 0..255. The catch then falls back to near white on dark bases and to
                            // near black on light ones. The same pattern repeats for panels and
                            // buttons below.
                            try
                            {
                                tab.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);

                            }
                            catch
                            {
                                tab.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            try
                            {
                                tab.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                tab.ForeColor = Color.FromArgb(10, 10, 10);

                            }
                        }
                    }
                    // Strip background is shifted toward blue. For base (215, 227, 242) it becomes
                    // (191, 219, 254). This line is not inside a try, so a base with R < 24, G < 8
                    // or B > 243 throws here.
                    c.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                // Page switcher: its background and every TabStripPage get colours, then each
                // TabPanel on a page and each RibbonButton on a panel.
                if (typeof(TabPageSwitcher) == c.GetType())
                {
                    c.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control c1 in ((Control)c).Controls)
                    {
                        if (typeof(TabStripPage) == c1.GetType())
                        {
                            ((RibbonPanel)(TabStripPage)c1).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonPanel)(TabStripPage)c1).BaseColorOn = Color.FromArgb(R, G, B);
                            foreach (Control c2 in c1.Controls)
                            {
                                if (typeof(TabPanel) == c2.GetType())
                                {

                                    // Same brightness rule as the tabs, so panel captions match
                                    // the tab text colour.
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            c2.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);

                                        }
                                        catch
                                        {
                                            c2.ForeColor = Color.FromArgb(250, 250, 250);
                                        }

                                    }
                                    else
                                    {
                                        try
                                        {
                                            c2.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            c2.ForeColor = Color.FromArgb(10, 10, 10);

                                        }
                                    }
                                    ((TabPanel)c2).BaseColor = Color.FromArgb(R, G, B);
                                    ((TabPanel)c2).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    // Buttons take the base as their info colour and the same
                                    // light-or-dark text colour as the panels.
                                    foreach (Control c3 in c2.Controls)
                                    {
                                        if (typeof(RibbonButton) == c3.GetType())
                                        {
                                            ((RibbonButton)c3).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonButton rb = (RibbonButton)c3;

                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    rb.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    rb.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    rb.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    rb.ForeColor = Color.FromArgb(10, 10, 10);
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

            // False skips an immediate layout pass. The colour changes take effect when the
            // controls next paint.
            this.ResumeLayout(false); //Finish the control setting

        }
        #endregion
        #region RTC任务管理
        #region 刷新任务
        //线程
        private void btnTaskRefresh_Click(object sender, EventArgs e)
        {
            // The dialog result is kept in the refresh property and passed to the worker thread as
            // its parameter.
            refresh = new ATCUTaskRefreshConfig();

            if (refresh.ShowDialog() == DialogResult.OK)
            {
                // Detached so that clearing and filling the tree does not run the selection
                // handler for each node. RefreshEnd attaches it again, which keeps the handler
                // attached once per completed refresh.
                tvTasks.AfterSelect -= new TreeViewEventHandler(tvTasks_AfterSelect);
                //清屏
                toolStripStatusLabel1.Text = iResource.GetString("Refreshing");
                // Clears the result views before the tree is rebuilt.
                UnLoadTask();
                // Task buttons stay disabled while the worker runs. RefreshEnd re-enables the
                // panel and, when there are results, Delete All and Export All. Delete and Export
                // stay off here.
                tabPanelTask.Enabled = false;
                btnTaskDelete.Enabled = false;
                btnTaskDeleteAll.Enabled = false;
                btnTaskExport.Enabled = false;
                //freshing tree view data
                this.Cursor = Cursors.WaitCursor;
                tvTasks.Visible = false;
                loadingCircle1.Visible = true;
                loadingCircle1.Active = true;
                // The tree is emptied on the UI thread before the worker starts, so the worker
                // only ever adds to an empty tree.
                tvTasks.Nodes.Clear();
                toolStripDropDownBtnExportAll.Enabled = false;
                try
                {
                    thdRefresh = new Thread(new ParameterizedThreadStart(RefreshMethod));
                    // The worker copies the UI culture so that resource strings it loads, such as
                    // category names, come out in the user's language.
                    thdRefresh.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    thdRefresh.Name = "Refresh";
                    thdRefresh.Start(refresh);
                }
                catch (Exception ex)
                {
                    // Only failures in creating or starting the thread land here. Errors inside
                    // RefreshMethod are handled there.
                    MessageBox.Show(iResource.GetString("MSGConnectionError"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    LogWrapper.Exception(ex);
                }
            }
        }
        /// <summary>
        /// Runs on the "Refresh" thread. It queries the device with the dialog's conditions, builds
        /// a two-level tree (category name, then one node per result), closes the device and calls
        /// RefreshEnd.
        /// </summary>
        private void RefreshMethod(object param)
        {
            ATCUTaskRefreshConfig config = param as ATCUTaskRefreshConfig;
            iRTC mydevice = instrument as iRTC;
            List<DIResult> results = new List<DIResult>();
            try
            {
                // A failed query is logged and results stays the empty list, so the refresh then
                // behaves as if nothing matched.
                results = mydevice.GetQueryResults(config.ResultConditions);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

            if (results.Count > 0)
            {

                // Results are grouped by category. For two results in category RTD, the first adds
                // root "RTD" and the second finds it, so both children end up under one root.
                for (int j = 0; j < results.Count; j++)
                {
                    TreeNode node = new TreeNode(GetDUTName(results[j].Category));
                    node.Name = GetDUTName(results[j].Category);
                    // Invoke blocks until the UI thread has added the node, so the Find on the
                    // next line already sees the new root.
                    AddNodeIfNotExistName(tvTasks.Nodes, node);//new

                    // Searches roots only, by Name. Name is the localized category name and does
                    // not change when RefreshEnd appends the count to Text.
                    TreeNode[] tnres = tvTasks.Nodes.Find(GetDUTName(results[j].Category), false);
                    if (tnres.Length > 0)
                    {
                        TreeNode node1 = new TreeNode(GetDIResultShowName(results[j]));
                        node1.Name = GetDIResultShowName(results[j]);
                        // The result Id in Tag is what later duplicate checks, Guid parsing and
                        // deletes read.
                        node1.Tag = results[j].Id;
                        AddNodeIfNotExistName_DUT(tnres[0].Nodes, node1);
                    }
                }
            }
            else
                toolStripStatusLabel1.Text = iResource.GetString("NoQualifiedDataWasFound");

            // The device is closed after the query, whether or not any results came back.
            mydevice.Close();//Close Device
            // Hands back to the UI thread through Invoke, so the tree is complete before the UI is
            // restored.
            RefreshEnd(this);
        }
        /// <summary>
        /// Adds a root node unless one with the same Name is already present. Runs on the UI thread
        /// through a blocking Invoke.
        /// </summary>
        private void AddNodeIfNotExistName(TreeNodeCollection BodyNodes, TreeNode Node)//Add New treenodes in TreeView
        {

            this.Invoke(new MethodInvoker(() =>
            {
                if (BodyNodes.Find(Node.Name, false).Length < 1)
                {
                    BodyNodes.Add(Node);
                }
            }));
        }
        /// <summary>
        /// Adds a result node unless a sibling already has an equal Tag. Duplicates are detected by
        /// result Id, not by display name, so two results with the same name and time both appear.
        /// </summary>
        private void AddNodeIfNotExistName_DUT(TreeNodeCollection BodyNodes, TreeNode Node)//Add New treenodes in TreeView
        {

            this.Invoke(new MethodInvoker(() =>
            {
                bool isExistNode = false;
                foreach (TreeNode tn in BodyNodes)
                {
                    // Each sibling here was added by this method with a result Id in Tag, so Tag
                    // is not null.
                    if (tn.Tag.Equals(Node.Tag))
                    {
                        isExistNode = true;
                        break;
                    }
                }
                if (!isExistNode)
                {
                    BodyNodes.Add(Node);
                }
            }));
        }
        #endregion

        #region 其他引用函数
        /// <summary>
        /// Maps each category to the resource string of the same key. Any other value uses the key
        /// "Unkown" as spelled.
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
                default:
                    return iResource.GetString("Unkown");
            }
        }
        /// <summary>
        /// Builds a result's tree label. A ResultType of 0 means "AsFound", any other value
        /// "AsLeft". With a DUT name the label is name_timestamp_state; without one it is
        /// timestamp_state. The timestamp uses millisecond precision, so results from the same
        /// second stay distinct.
        /// </summary>
        public string GetDIResultShowName(DIResult dir)
        {
            // A null result gets an empty label rather than an exception.
            if (dir == null)
                return "";

            string str_leftOrfind = 0 == dir.ResultType ? iResource.GetString("AsFound") : iResource.GetString("AsLeft");

            if (!string.IsNullOrEmpty(dir.DUTName))//DUTName 非空时
                return string.Format("{0}_{1}_{2}", dir.DUTName, dir.ExecuteDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff"), str_leftOrfind);

            if (!dir.ExecuteDateTime.Equals(null))//时间非空时
                return string.Format("{0}_{1}", dir.ExecuteDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff"), str_leftOrfind);

            return str_leftOrfind;

        }
        /// <summary>
        /// Adds a root node. When called from a worker thread it re-invokes itself on the UI thread
        /// and waits for the add.
        /// </summary>
        private void TreeViewRootAdd(object sender, TreeNode data)
        {
            if (this.tvTasks.InvokeRequired)
            {
                TreeViewAddEventHandle myUpdate = new TreeViewAddEventHandle(TreeViewRootAdd);
                this.Invoke(myUpdate, new object[] { sender, data });
            }
            else
            {
                this.tvTasks.Nodes.Add(data);
            }
        }
        /// <summary>
        /// Same marshalling as TreeViewRootAdd, but adds under the current selection, so a node
        /// must be selected when it runs.
        /// </summary>
        private void TreeViewSelectedAdd(object sender, TreeNode data)
        {
            if (this.tvTasks.InvokeRequired)
            {
                TreeViewAddEventHandle myUpdate = new TreeViewAddEventHandle(TreeViewSelectedAdd);
                this.Invoke(myUpdate, new object[] { sender, data });
            }
            else
            {
                this.tvTasks.SelectedNode.Nodes.Add(data);
            }
        }
        /// <summary>
        /// Restores the task view after a refresh. On a worker thread it re-invokes itself on the
        /// UI thread, since every step here touches controls.
        /// </summary>
        private void RefreshEnd(object sender)
        {
            if (this.tvTasks.InvokeRequired)
            {
                RefreshEndEventHandle myUpdate = new RefreshEndEventHandle(RefreshEnd);
                this.Invoke(myUpdate, new object[] { sender });
            }
            else
            {
                tvTasks.Visible = true;
                loadingCircle1.Visible = false;
                loadingCircle1.Active = false;
                tabPanelTask.Enabled = true;
                // Attached again before the selections below, so those selections run the handler
                // and load the first result.
                tvTasks.AfterSelect += new TreeViewEventHandler(tvTasks_AfterSelect);
                if (tvTasks.Nodes.Count > 0)
                {
                    tvTasks.SelectedNode = tvTasks.Nodes[0];
                    // Appends each group's result count. A root "RTD" holding 3 results shows as
                    // "RTD(3)". Name stays "RTD", so Find by name still works.
                    for (int i = 0; i < tvTasks.Nodes.Count; i++)
                    {
                        //Show Task Excute count
                        int j = tvTasks.Nodes[i].Nodes.Count;
                        tvTasks.Nodes[i].Text += "(" + j.ToString() + ")";
                    }
                    tvTasks.Nodes[0].Expand();
                    // Prefers the first result of the first group, so its details load rather than
                    // those of a bare group.
                    if (tvTasks.Nodes[0].Nodes.Count > 0)
                    {
                        tvTasks.SelectedNode = tvTasks.Nodes[0].Nodes[0];
                    }
                    tvTasks.Nodes[0].EnsureVisible();
                }
                this.Cursor = Cursors.Default;
                // With no nodes the status keeps whatever text was set earlier, such as the
                // "NoQualifiedDataWasFound" message from RefreshMethod.
                if ((tvTasks.Nodes != null) && (tvTasks.Nodes.Count > 0))
                {
                    toolStripStatusLabel1.Text = iResource.GetString("Ready");
                }
                // Delete All and Export All are enabled only when at least one group has a result.
                // Empty groups alone leave them disabled.
                foreach (TreeNode tn in tvTasks.Nodes)
                {
                    if (tn.Nodes.Count > 0)
                    {
                        btnTaskDeleteAll.Enabled = true;
                        toolStripDropDownBtnExportAll.Enabled = true;
                        break;
                    }
                }

            }

        }
        #endregion
        /// <summary>
        /// Query conditions from the last Refresh dialog. A new instance is created on every click,
        /// even if the dialog is cancelled.
        /// </summary>
        public ATCUTaskRefreshConfig refresh { get; set; }
        #region 右键菜单RTC
        /// <summary>
        /// Context-menu refresh. A root node starts the "RefreshTask" thread for its children. A
        /// result node clears either its parent's children or its own, depending on whether the
        /// parent has a Tag.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //freshing clear  1-Node 
            if (tvTasks.SelectedNode != null)
            {
                if (tvTasks.SelectedNode.Parent != null)
                {
                    // Roots built by RefreshMethod have no Tag, so results under them take the
                    // else branch.
                    if (tvTasks.SelectedNode.Parent.Tag != null)//父节点中含有节点
                    {
                        tvTasks.SelectedNode = tvTasks.SelectedNode.Parent;

                        tvTasks.SelectedNode.Nodes.Clear();
                        // new Guid(string) throws FormatException when the Tag text is not a GUID.
                        // It throws NullReferenceException when Tag is null.
                        System.Guid id = new System.Guid(tvTasks.SelectedNode.Tag.ToString());
                        tvTasks.SelectedNode.ExpandAll();
                    }
                    else
                    {
                        tvTasks.SelectedNode.Nodes.Clear();
                        System.Guid id = new System.Guid(tvTasks.SelectedNode.Tag.ToString());
                        tvTasks.SelectedNode.ExpandAll();
                    }
                }
                else
                {
                    //freshing clear  All task
                    tabPanelTask.Enabled = false;
                    // Runs on its own thread with the UI culture copied, as in the Refresh button.
                    Thread thread = new Thread(RefreshTasks);
                    thread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    thread.Name = "RefreshTask";
                    this.Cursor = Cursors.WaitCursor;
                    thread.Start(this);
                }
            }
        }
        //RTC新封装
        private void RefreshTasks(object sender)
        {
            // This runs on the "RefreshTask" thread and touches tvTasks through Invoke.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<object>(RefreshTasks), sender);
                return;
            }
            // Selecting each child in turn would fire AfterSelect, so the handler is detached for
            // the loop and attached again afterwards.
            if (tvTasks.SelectedNode.Nodes.Count > 0)
            {
                tvTasks.AfterSelect -= new TreeViewEventHandler(tvTasks_AfterSelect);
                foreach (TreeNode tn in tvTasks.SelectedNode.Nodes)
                {
                    tvTasks.SelectedNode = tn;

                    // Clears the selected child's own sub-nodes; result nodes built by
                    // RefreshMethod have none. The Tag must parse as a Guid or the next line
                    // throws.
                    tvTasks.SelectedNode.Nodes.Clear();
                    System.Guid id = new System.Guid(tn.Tag.ToString());
                }
                // The wait cursor set by the menu handler is reset only when the selected node had
                // children.
                this.Cursor = Cursors.Default;
                tvTasks.AfterSelect += new TreeViewEventHandler(tvTasks_AfterSelect);
            }

            // Re-enabled in every case, so the panel does not stay disabled after an empty group.
            tabPanelTask.Enabled = true;
        }

        #region Deleted Button
        /// <summary>
        /// Deletes only the selected node's result, after confirmation.
        /// </summary>
        private void btnTaskDelete_Click(object sender, EventArgs e)
        {
            Delete(false);
        }

        /// <summary>
        /// Deletes results on the device and then updates the tree. With IsDeleteAll false, only
        /// the selected node's Tag is sent. A selected root has no Tag, so an empty Id list is
        /// sent. Both modes need a selected node, or nothing happens.
        /// </summary>
        public void Delete(bool IsDeleteAll)
        {
            if (tvTasks.SelectedNode != null && tvTasks.SelectedNode.Nodes != null)
            {
                // Nothing is sent to the device unless the user answers Yes.
                if (MessageBox.Show(iResource.GetString("ConfirmDeletion"), iResource.GetString("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    #region RTC 代码添加删除计算
                    iRTC mydevice = instrument as iRTC;
                    bool deleted = false;//返回的结果
                    if (!IsDeleteAll)
                    {
                        List<TreeNode> lst_treenodes = new List<TreeNode>();//用于找到所有delete的节点
                        List<string> lst_delGuid = new List<string>();

                        lst_treenodes.Add(tvTasks.SelectedNode);
                        // Only nodes with a Tag contribute, since a Tag holds a result Id.
                        lst_delGuid.AddRange(lst_treenodes.FindAll(a => a.Tag != null).Select(b => b.Tag.ToString()));

                        // The device instance is cast to ATCUBase for its delete calls. A response
                        // with IsCorrect false counts as failure, and the tree is left as it was.
                        iResponse itrs = ((ATCUBase)mydevice.DeviceInstance).DeleteResults(lst_delGuid.ToArray());
                        deleted = itrs.IsCorrect;
                    }
                    else
                    {
                        iResponse itrs = ((ATCUBase)mydevice.DeviceInstance).DeleteAllResults();
                        deleted = itrs.IsCorrect;
                    }
                    if (deleted)
                    {
                        // On Delete all or with a group selected, every node is removed, even when
                        // only that group's results were covered by the delete. If a result is
                        // selected, only that node is removed. The group's "(n)" count is not
                        // recalculated.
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
                    // The outcome is reported in both cases, so a failed device delete is visible
                    // even though the tree is unchanged.
                    MessageBox.Show((deleted) ? iResource.GetString("DeleteSuccess") : iResource.GetString("DeleteFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, ((deleted) ? MessageBoxIcon.Information : MessageBoxIcon.Error));
                    #endregion
                }
            }
        }
        #endregion

        #region DeletedAll Button
        /// <summary>
        /// Deletes every result on the device. Delete still returns at once without confirming when
        /// no tree node is selected.
        /// </summary>
        private void btnTaskDeleteALL_Click(object sender, EventArgs e)
        {
            Delete(true);
        }
        #endregion
        #endregion
        #endregion
    }
}
