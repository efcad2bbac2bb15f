/*
 * Shows the stored results of one instrument in a two-level tree and lets the user refresh, delete
 * or delete all of them. The constructor resolves a display name from the profile and applies a
 * colour scheme: SetStyle picks base colours and SetBase pushes them through the ribbon controls
 * under panel1. A refresh starts in btnTaskRefresh_Click. It detaches the tree's AfterSelect
 * handler, shows a loading circle and runs RefreshMethod on a worker thread. That thread queries
 * the device, adds nodes on the UI thread through Invoke, calls Close on the instrument and ends
 * in RefreshEnd, which restores the UI and reattaches the handler. Delete sends the selected
 * node's Tag id, or a delete-all request, to the device and mirrors a successful response in the
 * tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using RibbonStyle;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MyDevelopper.Customize;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.ATCU;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.ATCU.Task;
using ExcelSerialization;
using torlaRia.Main.Helpers;
using System.Globalization;
using System.Resources;
using torlaRia.Main.Resource;
using Selbera.Comm.Devices.PCB.Task.Types;
using ATCU.Documenting.Serialization;
using Selbera.Extensions;
using Selbera.Comm.Devices.ResultValues;
using torlaRia.Main.UI.Controls;
using torlaRia.Main.Instrument.iUSBDevice;
using torlaRia.Main.ATCUServer.Initializer;
using torlaRia.Main.ATCUServer.Context;
using torlaRia.Main.ATCUServer.Document;
using torlaRia.Main.Helpers.DbHelper;
using System.Reflection;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    // 可查看多台标准表的DIResult的UI界面
    public partial class UTCInstrument : Form
    {
        public string DataUnit { get; set; }
        /// <summary>
        /// Holds the dialog created by the most recent btnTaskRefresh_Click; the same object is
        /// passed to RefreshMethod as the thread argument, which reads its ResultConditions.
        /// </summary>
        public ATCUTaskRefreshConfig refresh { get; set; }
        //data tooltip
        private ToolTip toolTip1 = new ToolTip();
        Thread thdSelected;
        // 实际使用的仪器类
        private iInstrument instrument = null;
        /// <summary>
        /// Nickname read from the profile under the instrument's serial number, or the serial
        /// number itself when the stored value is null or empty; used only in the window title.
        /// </summary>
        string gaugeName;
        /// <summary>
        /// Worker thread that runs RefreshMethod; a new thread is created each time the refresh
        /// dialog is confirmed with OK.
        /// </summary>
        Thread thdRefresh;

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

        public UTCInstrument(iInstrument inst)
        {
            // Builds the designer controls first; SetStyle at the end of the constructor walks
            // panel1's child controls, so it must run after they exist.
            InitializeComponent();
            // 设置线程为后台线程
            Thread.CurrentThread.IsBackground = true;
            // 读取仪器昵称
            string s = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            // 仪器昵称不存在时使用仪器系列号
            gaugeName = string.IsNullOrEmpty(s) ? inst.SerialNumber : s;
            // Title is model followed by the nickname in brackets, e.g. model M1 with no saved
            // nickname and serial 123 gives "M1 (123)".
            this.Text = string.Format("{0} ({1})", inst.Model, gaugeName);
            instrument = inst;
            // "Azure" matches none of the case labels in SetStyle, so the default branch applies:
            // form back colour (191, 219, 255) and SetBase(215, 227, 242) with a gold halo.
            SetStyle("Azure");
        }

        /// <summary>
        /// 样式切换
        /// </summary>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            //判断待执行方法名，执行皮肤切换：
            SetStyle("Azure");
        }
        /// <summary>
        ///根据Name参数，设置控件皮肤
        /// </summary>
        /// <param name="Name">皮肤名字，也就是下面各个字符</param>
        public void SetStyle(string Name)
        {
            // Starts as white and is reassigned only in the Dark and Nature branches; every other
            // branch passes a literal halo colour straight to SetBase.
            Color HaloColor = Color.White;
            // The string switch compares names exactly and case-sensitively; any name not listed,
            // including null, falls through to the default scheme.
            switch (Name)
            {
                case "Dark": //暗色调皮肤，也是默认暗色调
                    this.BackColor = Color.FromArgb(88, 77, 69);
                    HaloColor = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, HaloColor);
                    break;
                case "Nature": //自然皮肤
                    this.BackColor = Color.FromArgb(78, 127, 52);
                    HaloColor = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, HaloColor);
                    break;
                case "Dawn": //曙光皮肤
                    this.BackColor = Color.FromArgb(177, 108, 45);
                    SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;
                case "Corn": //玉米皮肤
                    this.BackColor = Color.FromArgb(230, 193, 106);
                    SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;
                case "Chocolate": //巧克力色皮肤
                    this.BackColor = Color.FromArgb(87, 54, 34);
                    SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;
                case "Navy": //海蓝皮肤--默认皮肤
                    this.BackColor = Color.FromArgb(88, 121, 169);
                    SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;
                case "Ice": //冰白皮肤--默认皮肤
                    this.BackColor = Color.FromArgb(235, 243, 236);
                    SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));
                    break;
                case "Vanilla": //香草色皮肤--默认皮肤
                    this.BackColor = Color.FromArgb(233, 243, 213);
                    SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));
                    break;
                case "Canela": //肉桂色皮肤--默认皮肤
                    this.BackColor = Color.FromArgb(235, 226, 197);
                    SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));
                    break;
                case "Cake": //奶油色皮肤--默认皮肤
                    this.BackColor = Color.FromArgb(235, 213, 197);
                    SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));
                    break;
                default: //默认皮肤
                    this.BackColor = Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }

        /// <summary>
        /// 设置控件皮肤的底层实现
        /// </summary>
        /// <param name="R">RGB的R</param>
        /// <param name="G">RGB的G</param>
        /// <param name="B">RGB的B</param>
        /// <param name="HaloColor">光环的颜色</param>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            //挂起当前控件布局，重绘控件后再调用ResumeLayout继续：
            this.SuspendLayout();
            //遍历检查当前窗口下的所有控件：
            foreach (Control control in panel1.Controls)
            {
                //如果是类型是TabStrip或其派生类型，则需要改变：
                if (typeof(TabStrip) == control.GetType())
                {
                    //修改渲染的颜色
                    ((TabStripProfessionalRenderer)(((TabStrip)control).Renderer)).HaloColor = HaloColor;
                    ((TabStripProfessionalRenderer)(((TabStrip)control).Renderer)).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    //再遍历TabStrip下的每个Tab，并统一设置其文字颜色：
                    for (int i = 0; i < ((TabStrip)control).Items.Count; i++)
                    {
                        Tab tb = (Tab)(((TabStrip)control).Items[i]);
                        // GetBrightness is HSL lightness, (max + min) / 2 / 255. For the default
                        // base (215, 227, 242) that is (242 + 215) / 2 / 255 ≈ 0.90, so the light
                        // branch runs. For Dark (87, 61, 53) it is ≈ 0.27, so the dark branch
                        // runs.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5) //肉眼亮度感知辨别--深色
                        {
                            // Color.FromArgb throws ArgumentException when a component leaves
                            // 0–255, so the catch substitutes near-white. For Dark (87, 61, 53)
                            // the result stays in range: (163, 132, 119).
                            try { tb.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); } catch { tb.ForeColor = Color.FromArgb(250, 250, 250); }
                        }
                        else //浅色
                        {
                            // Light text is the base darkened by (96, 91, 86); for the default
                            // (215, 227, 242) this gives (119, 136, 156). Near-black is used if a
                            // component would drop below zero.
                            try { tb.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); } catch { tb.ForeColor = Color.FromArgb(10, 10, 10); }
                        }
                    }
                    //最后设置TabStrip的背景色：
                    control.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                //如果是类型是TabPageSwitcher或其派生类型，则需要改变：
                if (typeof(TabPageSwitcher) == control.GetType())
                {
                    //直接修改TabPageSwitcher的背景色：
                    control.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    //再遍历检查TabPageSwitcher切换的每一个容器--TabStripPage：
                    foreach (Control ctrl in control.Controls)
                    {
                        // Type tests compare GetType exactly, so only controls of exactly
                        // TabStrip, TabPageSwitcher, TabStripPage, TabPanel or RibbonButton are
                        // restyled. The walk goes exactly to the nesting depth written here and
                        // does not recurse further.
                        if (typeof(TabStripPage) == ctrl.GetType())
                        {
                            //TabStripPage类型是修改其背景色属性：
                            ((RibbonPanel)(TabStripPage)ctrl).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonPanel)(TabStripPage)ctrl).BaseColorOn = Color.FromArgb(R, G, B);
                            //继续检查提取所有TabPanel面板--把按钮放在面板上的情况：
                            foreach (Control c in ctrl.Controls)
                            {
                                // Like the cases above, the TabPanel colour offsets outside try
                                // require R ≤ 239, G ≤ 244 and B ≤ 249 for BaseColorOn; the
                                // default base gives (231, 238, 248).
                                if (typeof(TabPanel) == c.GetType())
                                {
                                    //面板不需要修改背景色，只需设置其文字颜色：
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5) //肉眼亮度感知辨别--深色
                                    {
                                        try { c.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); } catch { c.ForeColor = Color.FromArgb(250, 250, 250); }
                                    }
                                    else //浅色
                                    {
                                        try { c.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); } catch { c.ForeColor = Color.FromArgb(10, 10, 10); }
                                    }
                                    //修改TabPanel面板的一些属性：
                                    ((TabPanel)c).BaseColor = Color.FromArgb(R, G, B);
                                    ((TabPanel)c).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    //最后提取TabPanel面板上放置的按钮控件--RibbonButton：
                                    foreach (Control ctrl1 in c.Controls)
                                    {
                                        // Only buttons placed directly on a TabPanel are reached;
                                        // RibbonButtons elsewhere keep their designer colours.
                                        if (typeof(RibbonButton) == ctrl1.GetType())
                                        {
                                            //修改按钮的文字颜色、辉光颜色：
                                            ((RibbonButton)ctrl1).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonButton rb = (RibbonButton)ctrl1;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5) //肉眼亮度感知辨别--深色，鼠标放到按钮上时的文字变化
                                            {
                                                try { rb.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); } catch { rb.ForeColor = Color.FromArgb(250, 250, 250); }
                                            }
                                            else //浅色
                                            {
                                                try { rb.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); } catch { rb.ForeColor = Color.FromArgb(10, 10, 10); }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //挂起当前窗口的控件布局设置：
            this.ResumeLayout(false);
        }
       
        /// <summary>
        /// Entry point of a refresh; the work after the dialog must stay paired with RefreshEnd,
        /// which re-enables the controls and reattaches AfterSelect.
        /// </summary>
        private void btnTaskRefresh_Click(object sender, EventArgs e)
        {
            // A new dialog is built on every click, so conditions chosen in an earlier refresh are
            // not carried over.
            refresh = new ATCUTaskRefreshConfig();
            // Any result other than OK leaves the tree, buttons and handler untouched.
            if (refresh.ShowDialog() == DialogResult.OK)
            {
                //刷新前注销treeview的选择事件，在UI绑定的时候出现过
                tvTasks.AfterSelect -= new TreeViewEventHandler(tvTasks_AfterSelect);
                toolStripStatusLabel1.Text = iResource.GetString("Refreshing");
                UnLoadTask();
                // The task panel and the single-item buttons are disabled while the worker runs.
                // RefreshEnd re-enables the panel, delete-all and export-all, but not
                // btnTaskDelete or btnTaskExport.
                tabPanelTask.Enabled = false;
                btnTaskDelete.Enabled = false;
                btnTaskDeleteAll.Enabled = false;
                btnTaskExport.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                tvTasks.Visible = false;
                loadingCircle1.Visible = true;
                loadingCircle1.Active = true;
                // The tree is emptied before the worker starts, so the duplicate checks in the Add
                // helpers only see nodes from this query.
                tvTasks.Nodes.Clear();
                toolStripDropDownBtnExportAll.Enabled = false;
                try
                {
                    thdRefresh = new Thread(RefreshMethod);
                    // Copies the UI culture to the worker so culture-dependent lookups made there,
                    // such as the localized category names, use the same language as the form.
                    thdRefresh.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    thdRefresh.Name = "Refresh";
                    thdRefresh.Start(refresh);
                }
                catch (Exception ex)
                {
                    // This catch only covers creating and starting the thread; an exception thrown
                    // inside RefreshMethod happens on the worker and is not caught here.
                    MessageBox.Show(iResource.GetString("MSGConnectionError"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    LogWrapper.Exception(ex);
                }

            }

        }

        /// <summary>
        /// Runs on the worker thread started by btnTaskRefresh_Click and receives the dialog as its
        /// argument.
        /// </summary>
        private void RefreshMethod(object param)
        {
            ATCUTaskRefreshConfig atcuRefresh = param as ATCUTaskRefreshConfig;
            iUTC it = instrument as iUTC;
            List<DIResult> lresults = new List<DIResult>();
            try
            {
                // If the query throws, the exception is logged and lresults stays the empty list.
                // Control then takes the "no qualified data" branch and still reaches Close and
                // RefreshEnd.
                lresults = it.GetQueryResults(atcuRefresh.ResultConditions);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            if (lresults.Count > 0)
            {
                foreach (DIResult res in lresults)
                {
                    // Category node: Text and Name are both the localized category string, and
                    // Name is the key later used by Find.
                    TreeNode nodeBodyResult = new TreeNode();

                    nodeBodyResult.Text = GetDUTName(res.Category);

                    nodeBodyResult.Name = GetDUTName(res.Category);
                    //将仪器类型节点注册到树
                    AddNodeIfNotExistName(tvTasks.Nodes, nodeBodyResult);
                    //DUT的name不重复，所以可以直接Find
                    TreeNode[] nodeEntity = tvTasks.Nodes.Find(GetDUTName(res.Category), false);
                    if (nodeEntity.Length != 0)//找到节点时才继续
                    {
                        TreeNode nodeDUT = new TreeNode();
                        nodeDUT.Text = GetDIResultShowName(res);
                        nodeDUT.Name = GetDIResultShowName(res);
                        // Tag carries the result id; AddNodeIfNotExistName_DUT de-duplicates on it
                        // and Delete sends its ToString form to the device.
                        nodeDUT.Tag = res.Id;
                        AddNodeIfNotExistName_DUT(nodeEntity[0].Nodes, nodeDUT);
                    }
                }
            }
            else
            {
                toolStripStatusLabel1.Text = GetLangResourcesShowStr("NoQualifiedDataWasFound");
            }
            // Close is called on every path, after the query and the tree building, including when
            // no data was found.
            it.Close();
            // RefreshEnd marshals itself onto the UI thread, so this call blocks until the UI has
            // been restored.
            RefreshEnd(this);
        }

        /// <summary>
        /// 使用节点的Name属性作为唯一性判断
        /// 如果集合没有此名称的节点，直接添加节点
        /// </summary>
        /// <param name="BodyNodes"></param>
        /// <param name="Node"></param>
        private void AddNodeIfNotExistName(TreeNodeCollection BodyNodes, TreeNode Node)
        {
            // Both the lookup and the Add run on the UI thread inside a single Invoke, so no other
            // Invoke-posted insert can interleave between them.
            this.Invoke(new MethodInvoker(() =>
            {
                //如果没有同名的节点，就直接AddNodeIfNotExistName
                if (BodyNodes.Find(Node.Name, false).Length == 0)
                {
                    BodyNodes.Add(Node);
                }
            }));
        }

        /// <summary>
        /// 使用节点的TAG属性(ID)作为唯一性判断
        /// 如果集合没有此TAG(ID)的节点，直接添加节点
        /// </summary>
        /// <param name="BodyNodes"></param>
        /// <param name="Node"></param>
        private void AddNodeIfNotExistName_DUT(TreeNodeCollection BodyNodes, TreeNode Node)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                // bNeedAdd becomes true when a child already has an equal Tag; the node is added
                // only when it stays false, i.e. no child matched.
                bool bNeedAdd = false;
                //如果没有TAG(ID)的节点，就直接AddNodeIfNot
                foreach (TreeNode n in BodyNodes)
                {
                    // Compares with Equals rather than by reference, so two nodes carrying equal
                    // ids count as the same result even when their display names differ.
                    if (n.Tag.Equals(Node.Tag))
                    {
                        bNeedAdd = true;
                        break;
                    }
                }
                if (!bNeedAdd)
                {
                    BodyNodes.Add(Node);
                }
            }));
        }

        /// <summary>
        /// 获取查询结果的方法名
        /// </summary>
        /// <param name="Category"></param>
        /// <returns></returns>
        public string GetDUTName(InstrumentCategory Category)
        {
            // Each known category maps to a resource key of the same spelling. Any other value,
            // including future enum members, uses the "Unkown" key as written.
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
        /// 获取语言资源库的对应字符
        /// </summary>
        /// <param name="resource"></param>
        /// <returns></returns>
        private string GetLangResourcesShowStr(string resource)
        {
            // Thin wrapper; returns exactly what iResource.GetString returns for the key, with no
            // fallback of its own.
            resource = iResource.GetString(resource);
            return resource;
        }
        /// <summary>
        /// 拿到显示用的名字
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public string GetDIResultShowName(DIResult dir)
        {
            // Builds a node label such as "P1_<timestamp to milliseconds>_<AsFound label>" for a
            // result whose DUTName is P1. Without a DUTName the label is "<timestamp>_<label>". A
            // null result yields an empty string.
            string showName = string.Empty;
            if (dir == null)
            {
                return "";
            }

            // Only a ResultType equal to the AsFound byte value shows as AsFound; every other
            // value is labelled AsLeft.
            string showResultType = (dir.ResultType == (byte)TResultType.AsFound ? GetLangResourcesShowStr("AsFound") : GetLangResourcesShowStr("AsLeft"));
            if (!string.IsNullOrEmpty(dir.DUTName))
            {
                showName = showName + dir.DUTName + '_';
                // The 24-hour format includes milliseconds, so results executed within the same
                // second still get different labels.
                showName = showName + dir.ExecuteDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                showName = showName + '_' + showResultType;
                return showName;
            }
            else
            {
                showName = dir.ExecuteDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                if (!string.IsNullOrEmpty(showName))
                {
                    showName = showName + "_" + showResultType;
                    return showName;
                }
                else return showResultType;
            }
        }
        /// <summary>
        /// Treeview节点接受dr添加方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        private void TreeViewRootAdd(object sender, TreeNode data)
        {
            // Standard marshalling pattern: from a non-UI thread the method re-invokes itself
            // through Invoke with the same arguments, and the second call, now on the UI thread,
            // takes the else branch.
            if (this.tvTasks.InvokeRequired)
            {

                TreeViewAddEventHandle InvokeTreeViewAdd = new TreeViewAddEventHandle(TreeViewRootAdd);
                this.Invoke(InvokeTreeViewAdd, new object[] { sender, data });

            }
            else
            {
                tvTasks.Nodes.Add(data);
            }
        }
        /// <summary>
        /// Treeview节点接受dr添加方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        private void TreeViewSelectedAdd(object sender, TreeNode data)
        {
            if (this.tvTasks.InvokeRequired)
            {
                TreeViewAddEventHandle InvokeTreeViewAdd = new TreeViewAddEventHandle(TreeViewSelectedAdd);
                this.Invoke(InvokeTreeViewAdd, new object[] { sender, data });
            }

            else
            {
                // Adds under the current selection, so a node must be selected when this runs on
                // the UI thread.
                tvTasks.SelectedNode.Nodes.Add(data);
            }
        }
        /// <summary>
        /// 刷新结束后更新界面
        /// </summary>
        /// <param name="sender"></param>
        private void RefreshEnd(object sender)
        {
            // Same self-invoking pattern as the tree add helpers; everything in the else branch
            // runs on the UI thread.
            if (this.tvTasks.InvokeRequired)
            {

                RefreshEndEventHandle InvokeRefreshEnd = new RefreshEndEventHandle(RefreshEnd);
                this.Invoke(InvokeRefreshEnd, new object[] { sender });
            }
            else
            {
                tvTasks.Visible = true;
                loadingCircle1.Visible = false;
                loadingCircle1.Active = false;
                tabPanelTask.Enabled = true;
                //重新注册选中事件
                tvTasks.AfterSelect += new TreeViewEventHandler(tvTasks_AfterSelect);
                if (tvTasks.Nodes.Count > 0)
                {
                    // The handler was reattached just above, so this assignment and the one
                    // selecting the first child both raise AfterSelect.
                    tvTasks.SelectedNode = tvTasks.Nodes[0];
                    for (int i = 0; i < tvTasks.Nodes.Count; i++)
                    {
                        int c = tvTasks.Nodes[i].Nodes.Count;
                        // Appends the child count only to the Text, e.g. a category with 3 results
                        // shows "<name>(3)". Name is unchanged, so lookups by Name still match.
                        tvTasks.Nodes[i].Text += "(" + c + ")";
                    }

                    // Expands the first category and, when it has children, selects its first
                    // result so the details pane opens on a concrete result.
                    tvTasks.Nodes[0].Expand();
                    if (tvTasks.Nodes[0].Nodes.Count > 0)
                    {
                        tvTasks.SelectedNode = tvTasks.Nodes[0].Nodes[0];
                    }
                    tvTasks.Nodes[0].EnsureVisible();
                }
                this.Cursor = Cursors.Default;
                // The status text becomes Ready only when some node exists; otherwise the "no
                // qualified data" text set by RefreshMethod remains.
                if (tvTasks.Nodes != null && tvTasks.Nodes.Count > 0)
                {
                    toolStripStatusLabel1.Text = iResource.GetString("Ready");
                }
                // Delete-all and export-all are enabled as soon as any category has at least one
                // result; if every category is empty they stay disabled.
                foreach (TreeNode item in tvTasks.Nodes)
                {
                    if (item.Nodes.Count > 0)
                    {
                        btnTaskDeleteAll.Enabled = true;
                        toolStripDropDownBtnExportAll.Enabled = true;
                        break;
                    }

                }
            }
        }

        /// <summary>
        /// Behaviour depends on where the selected node sits. A top-level node starts RefreshTasks.
        /// A result node whose parent has no Tag, the shape RefreshMethod builds, clears its own
        /// children and expands it.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvTasks.SelectedNode != null)
            {
                if (tvTasks.SelectedNode.Parent != null)
                {
                    if (tvTasks.SelectedNode.Parent.Tag != null)
                    {
                        //选中节点
                        tvTasks.SelectedNode = tvTasks.SelectedNode.Parent;
                        //清空节点
                        tvTasks.SelectedNode.Nodes.Clear();
                        Guid findTaskId;
                        // The Guid constructor throws FormatException when the Tag text is not in
                        // a GUID format.
                        findTaskId = new Guid(tvTasks.SelectedNode.Tag.ToString());
                        //展开节点
                        tvTasks.SelectedNode.ExpandAll();
                    }
                    else
                    {
                        tvTasks.SelectedNode.Nodes.Clear();
                        // Reached for result nodes built by RefreshMethod, whose category parents
                        // have no Tag; the node's own Tag must parse as a GUID or the constructor
                        // throws.
                        Guid findTaskId = new Guid(tvTasks.SelectedNode.Tag.ToString());
                        tvTasks.SelectedNode.ExpandAll();
                    }

                }
                else
                {
                    tabPanelTask.Enabled = false;
                    // The thread only marshals straight back to the UI via Invoke inside
                    // RefreshTasks, so the actual work happens on the UI thread.
                    Thread thd = new Thread(RefreshTasks);
                    thd.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    thd.Name = "RefreshTask";
                    this.Cursor = Cursors.WaitCursor;
                    thd.Start(this);
                }
            }
        }

        private void RefreshTasks(object sender)
        {
            // Invoke blocks the worker while the whole body runs on the UI thread, which owns the
            // tree.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<object>(RefreshTasks), sender);
                return;
            }
            if (tvTasks.SelectedNode.Nodes.Count > 0)
            {
                // AfterSelect is detached while the selection steps through each child, so the
                // handler is not raised once per node; it is reattached after the loop.
                tvTasks.AfterSelect -= new TreeViewEventHandler(tvTasks_AfterSelect);
                foreach (TreeNode node in tvTasks.SelectedNode.Nodes)
                {
                    // Selecting each child in turn means the last child is left selected when the
                    // loop ends; only grandchild collections are cleared, so enumerating the
                    // children is not disturbed.
                    tvTasks.SelectedNode = node;
                    tvTasks.SelectedNode.Nodes.Clear();
                    Guid findTaskId;
                    findTaskId = new Guid(node.Tag.ToString());
                }
                this.Cursor = Cursors.Default;
                tvTasks.AfterSelect += new TreeViewEventHandler(tvTasks_AfterSelect);
            }
            tabPanelTask.Enabled = true;
        }

        private void btnTaskDelete_Click(object sender, EventArgs e)
        {
            Delete(false);
        }

        /// <summary>
        /// Shared by the Delete and Delete All buttons; in both cases a node must be selected,
        /// because the selection check comes before the branch on IsDeleteAll.
        /// </summary>
        public void Delete(bool IsDeleteAll)
        {
            if (tvTasks.SelectedNode != null)
            {
                if (tvTasks.SelectedNode.Nodes != null)
                {
                    // The device is contacted only after the user confirms with Yes; No leaves
                    // everything unchanged.
                    if (MessageBox.Show(GetLangResourcesShowStr("ConfirmDeletion"), GetLangResourcesShowStr("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        iUTC utcinstrument = instrument as iUTC;
                        bool delsuccess = false;
                        if (!IsDeleteAll)
                        {
                            List<TreeNode> listTreeNodeToDelete = new List<TreeNode>();
                            List<string> listIdToDelete = new List<string>();
                            listTreeNodeToDelete.Add(tvTasks.SelectedNode);
                            // Nodes with a null Tag are dropped, so a selected category node,
                            // which RefreshMethod creates without a Tag, yields an empty id array.
                            listIdToDelete.AddRange(listTreeNodeToDelete.FindAll(a => a.Tag != null).Select(b => b.Tag.ToString()).ToList());

                            // DeviceInstance is cast to ATCUBase; a device of another type makes
                            // the cast throw InvalidCastException.
                            iResponse delete = ((ATCUBase)utcinstrument.DeviceInstance).DeleteResults(listIdToDelete.ToArray());
                            // 删除成功时更新窗口
                            delsuccess = delete.IsCorrect;
                        }

                        else
                        {
                            iResponse deleteAll = ((ATCUBase)utcinstrument.DeviceInstance).DeleteAllResults();
                            // 删除成功时更新窗口
                            delsuccess = deleteAll.IsCorrect;
                        }

                        #region deletefromtreenodes


                        // The tree is changed only when the device reports success, so a failed
                        // delete leaves every node in place.
                        if (delsuccess)
                        {
                            // Delete-all, or a delete issued with a top-level node selected,
                            // clears the whole tree; otherwise only the selected result node is
                            // removed from its parent.
                            if (IsDeleteAll || tvTasks.SelectedNode.Parent == null)
                            {
                                tvTasks.Nodes.Clear();
                            }
                            else
                            {
                                tvTasks.SelectedNode.Parent.Nodes.Remove(tvTasks.SelectedNode);
                                tvTasks.Refresh();
                            }
                        }

                        // The outcome message is shown whether or not the delete succeeded, with
                        // an Error icon on failure.
                        string deleteResult = delsuccess ? GetLangResourcesShowStr("DeleteSuccess") : GetLangResourcesShowStr("DeleteFailed");
                        // 向界面返回执行的结果
                        MessageBox.Show(deleteResult, GetLangResourcesShowStr("Message_Info"), MessageBoxButtons.OK, delsuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                        #endregion
                    }
                }
            }
        }
        private void btnTaskDeleteALL_Click(object sender, EventArgs e)
        {
            // Still requires a selected node in the tree, since Delete checks the selection before
            // looking at IsDeleteAll.
            Delete(true);
        }
    }
}
