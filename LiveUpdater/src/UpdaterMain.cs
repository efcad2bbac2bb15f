/*
 * Drives the update process for one installed program. The user picks online or offline updating.
 * Online, a background thread checks that the server is reachable and compares versions. A
 * BackgroundWorker then downloads the package into a .tmp file, which is renamed when done; Setup
 * extracts it, kills the running program, copies the files over its folder and cleans up. Offline,
 * the user picks a zip, which is extracted and checked by its ProductInfo.ini name and version
 * before the same install steps. While work runs, btnQuit's Click handler is swapped so that it
 * hides the form to the tray instead of killing the process.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CustomProgressbar;
using LiveUpdater.Properties;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Management;
using ZigBeeDemo;

namespace LiveUpdater
{
    public partial class UpdaterMain : Form
    {
        /// <summary>
        /// Win32 class-style bit that gives a window a drop shadow; it is ORed into the class style
        /// in the constructor.
        /// </summary>
        private const int CS_DropSHADOW = 0x20000;
        /// <summary>
        /// Index passed to GetClassLong/SetClassLong to read or write the window class style.
        /// </summary>
        private const int GCL_STYLE = (-26);

        /// <summary>
        /// 用GetClassLong取得指定窗口的Class Style
        /// </summary>
        [DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetClassLong(IntPtr hwnd, int nIndex);

        /// <summary>
        /// 设定指定窗口的Class Style
        /// </summary>
        [DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SetClassLong(IntPtr hwnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Working folder under the user's Documents folder, built from the configured company and
        /// software names plus "Update". The INI package, ProductInfo.ini, UpdateLogs.txt, the
        /// downloaded zip and its extracted folder all live here.
        /// </summary>
        private string localUpdateFilesLocation = string.Format("{0}\\{1}\\{2}\\Update", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal), Constant.SoftwareCompany, Constant.SoftwareName);
        /// <summary>
        /// Full path of the zip chosen in the file dialog for offline updating; it stays empty
        /// until btnScanFiles_Click stores a selection.
        /// </summary>
        private string offlineUpdateFiles = string.Empty;
        /// <summary>
        /// Last path segment of the update zip URL; a URL ending in "/files/App.zip" gives
        /// "App.zip". The download is first written as "App.zip.tmp", and the extracted folder is
        /// taken to be "App".
        /// </summary>
        private string downloadFileName = Constant.SoftwareUpdateZipURL.Substring(Constant.SoftwareUpdateZipURL.LastIndexOf("/") + 1);
        /// <summary>
        /// Set by the online or offline branch; linkLabel1_LinkClicked uses it to choose which set
        /// of paths to search for UpdateLogs.txt.
        /// </summary>
        private bool isOnline;
        /// <summary>
        /// Holds the most recent VersionChecked thread, so btnOK_Click can abort it before
        /// downloading. It stays null on the no-check path.
        /// </summary>
        private Thread versionCheckThread = null;
        /// <summary>
        /// Cursor position, relative to the pressed control, recorded on mouse down and used as the
        /// reference when dragging the borderless form.
        /// </summary>
        private Point downPoint = new Point();

        /// <summary>
        /// When true, Load skips the online/offline choice and goes straight to a connectivity
        /// check and download.
        /// </summary>
        private bool IsWithoutCheck = false;

        /// <summary>
        /// withoutCheck defaults to false, which shows the normal choice screen.
        /// </summary>
        public UpdaterMain(bool withoutCheck = false)
        {
            InitializeComponent();

            // The designer wires btnQuit to btnQuit_Click (Close, which FormClosing turns into
            // hide-to-tray). Here it is rewired to btnExit_Click, so the title-bar close button
            // ends the process while nothing is running.
            btnQuit.Click -= btnQuit_Click;
            btnQuit.Click += btnExit_Click;
            // The tooltip is kept in step with whichever handler is attached; every later switch
            // sets both together.
            this.toolTip1.SetToolTip(this.btnQuit, MessageManager.GetMessage("UPDATE_NOTIFYICON_EXIT"));

            // Chooses the logo, title label and window text according to the configured company
            // name. Any name other than the compared literal gets the second branding.
            if (Constant.SoftwareCompany == "Telveria")
            {
                pictureBox1.BackgroundImage = Resources.Telveria;
                label4.Text = MessageManager.GetMessage("UPDATE_TELVERIA_UPDATER");
                this.Text = MessageManager.GetMessage("UPDATE_TELVERIA_UPDATER");
            }
            else
            {
                pictureBox1.BackgroundImage = Resources.ConST;
                // Moves the logo for the second branding only; the first keeps its designer
                // position.
                pictureBox1.Location = new Point(10, 0);
                label4.Text = MessageManager.GetMessage("UPDATE_CONST_UPDATER");
                this.Text = MessageManager.GetMessage("UPDATE_CONST_UPDATER");
            }

            // Reads the current class style and ORs in the drop-shadow bit. Touching Handle here
            // forces the window handle to be created early.
            SetClassLong(this.Handle, GCL_STYLE, GetClassLong(this.Handle, GCL_STYLE) | CS_DropSHADOW);
            // Turns off the cross-thread check, which lets VersionChecked set control properties
            // directly from its worker thread without Invoke.
            Form.CheckForIllegalCrossThreadCalls = false;

            // Stored rather than acted on here, because the controls are arranged in the Load
            // handler.
            IsWithoutCheck = withoutCheck;
        }

        #region Form Load
        /// <summary>
        /// Puts the form in its starting state: only the online/offline radio buttons, label2 and
        /// btnLineCheck are left visible. On the no-check path it then continues without waiting
        /// for user input.
        /// </summary>
        private void TelveriaUpdateMain_Load(object sender, EventArgs e)
        {
            btnOK.Enabled = false;
            btnOK.Visible = false;
            btnRetry.Visible = false;
            btnRetry.Enabled = false;
            cstProgBarDownload.Visible = false;
            btnSetup.Visible = false;
            btnSetup.Enabled = false;
            btnRestart.Visible = false;
            label3.Visible = false;
            btnCancel.Visible = false;
            btnLineCheck.Visible = true;
            btnOfflineSetup.Visible = false;
            linkLabel1.Visible = false;
            textBox1.Visible = false;
            btnScanFiles.Visible = false;
            linkLabel2.Visible = false;

            // Pumps messages so the hidden and shown controls repaint before any blocking work
            // below.
            Application.DoEvents();

            // Repeats the online branch of btnLineCheck_Click, but runs the server check
            // synchronously on the UI thread. It skips VersionCompared, so the download starts
            // whenever the server is reachable.
            if (IsWithoutCheck)
            {
                btnOK.Visible = true;
                label1.Visible = true;
                btnLineCheck.Visible = false;
                rbnOnline.Visible = rbnOffline.Visible = false;
                label2.Visible = false;

                label1.Text = MessageManager.GetMessage("UPDATE_CHECKING_UPDATES_FROM_SERVER");
                label1.Visible = true;
                isOnline = true;
                Application.DoEvents();
                //因为在升级，屏蔽掉退出升级的按钮，并让按钮切换到exit button的功能且改变鼠标经过按钮的提示
                btnQuit.Click += btnQuit_Click;
                btnQuit.Click -= btnExit_Click;
                this.toolTip1.SetToolTip(this.btnQuit, MessageManager.GetMessage("UPDATE_RUN_BACKGROUND"));

                // Blocks the UI thread until the test download of the INI URL finishes or fails.
                bool isNetChecked = NetChecked();

                if (isNetChecked)
                {
                    //恢复原来的button exit的功能
                    btnQuit.Click -= btnQuit_Click;
                    btnQuit.Click += btnExit_Click;
                    this.toolTip1.SetToolTip(this.btnQuit, MessageManager.GetMessage("UPDATE_NOTIFYICON_EXIT"));

                    label2.Text = MessageManager.GetMessage("UPDATE_FIND_NEW_VERSION");
                    label2.Visible = true;
                    if (File.Exists(localUpdateFilesLocation + "\\UpdateLogs.txt"))
                        linkLabel1.Visible = true;
                    btnRetry.Visible = false;
                    btnOK.Visible = true;
                    btnOK.Enabled = true;

                    // Calls the OK handler directly to start the download. That handler tests
                    // connectivity again and tries to abort versionCheckThread, which is null on
                    // this path; the resulting exception is swallowed there.
                    btnOK_Click(null,null);
                }
                else
                {
                    // Server unreachable: shows the retry message and btnRetry, which starts the
                    // threaded VersionChecked path.
                    label1.Visible = false;
                    label2.Text = MessageManager.GetMessage("UPDATE_FAILED_CONNECT_SERVER_TRY_AGAIN");
                    label2.Visible = true;
                    btnOK.Visible = false;
                    btnRetry.Visible = true;
                    btnRetry.Enabled = true;
                }
            }            
        }
        #endregion

        #region Form Shown
        /// <summary>
        /// 界面显示完成后操作
        /// </summary>
        private void TelveriaUpdateMain_Shown(object sender, EventArgs e)
        {
            // Shown fires after Load, so this text replaces whatever Load put into label2.
            label2.Text = MessageManager.GetMessage("UPDATE_SELECT_UPDATE_WAY");
            Application.DoEvents();
        }
        #endregion

        #region trayicon setting
        /// <summary>
        /// Every close request is cancelled, so the form only hides to the tray and the process
        /// keeps running. The process ends only through the handlers that call Process.Kill.
        /// </summary>
        private void TelveriaUpdateMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
            InitialTray();
        }
        /// <summary>
        /// 初始化系统托盘
        /// </summary>
        private void InitialTray()
        {
            // The designer normally creates notifyIcon; a new NotifyIcon is created here only if
            // the field is null.
            if (this.notifyIcon == null)
                this.notifyIcon = new NotifyIcon();
            this.notifyIcon.Text = this.Text;
            // The balloon is requested with a 1000 ms timeout; how long it actually shows is up to
            // the system.
            this.notifyIcon.ShowBalloonTip(1000);
            this.notifyIcon.MouseClick += new MouseEventHandler(notifyIcon_MouseClick);
            // The tray menu has a single item, which kills the process through exit_Click.
            MenuItem showItem = new MenuItem(MessageManager.GetMessage("UPDATE_NOTIFYICON_EXIT"));
            showItem.Click += new System.EventHandler(exit_Click);
            MenuItem[] childen = new MenuItem[] { showItem };
            this.notifyIcon.ContextMenu = new ContextMenu(childen);
        }
        /// <summary>
        /// 托盘图标的鼠标点击处理事件
        /// </summary>
        public void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // A left click toggles the form: it hides it if shown, otherwise shows it, repaints it
            // and brings it to the front.
            if (e.Button == MouseButtons.Left)
            {
                if (this.Visible)
                {
                    this.Visible = false;
                }
                else
                {
                    this.Visible = true;
                    Application.DoEvents();
                    this.Activate();
                }
            }
        }
        /// <summary>
        /// 退出托盘图标
        /// </summary>
        private void exit_Click(object sender, System.EventArgs e)
        {
            // Process.Kill skips normal shutdown, so the tray icon is hidden first, while the
            // process is still alive.
            notifyIcon.Visible = false;
            Process pp = Process.GetCurrentProcess();
            pp.Kill();
        }
        /// <summary>
        /// 移动无边框窗体 的 Mouse_Down 事件
        /// </summary>
        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            // panel2, label4 and pictureBox1 all share these handlers. Each control reports
            // coordinates relative to itself, and down and move come from the same control, so the
            // difference stays consistent.
            downPoint = new Point(e.X, e.Y);
        }
        /// <summary>
        /// 移动无边框窗体 的 Mouse_Move 事件
        /// </summary>
        private void panel2_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Moves the form by how far the cursor has moved from the press point. For
                // example, pressing at (30,10) and moving to (45,12) shifts the form 15 px right
                // and 2 px down.
                this.Location = new System.Drawing.Point(this.Location.X + e.X - downPoint.X, this.Location.Y + e.Y - downPoint.Y);
            }
        }
        #endregion

        /// <summary>
        /// 重写窗体样式，添加阴影
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style |= CS_DropSHADOW;
                return cp;
            }
        }

        #region window form event

        /// <summary>
        /// Close is cancelled by FormClosing, so while this handler is attached btnQuit sends the
        /// updater to the tray instead of ending it.
        /// </summary>
        private void btnQuit_Click(object sender, EventArgs e)
        {
            //exit updater
            this.Close();
        }

        private void btnMini_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// The hover handlers swap between two images for each title-bar button; mouse leave
        /// restores the normal image.
        /// </summary>
        private void btnQuit_MouseEnter(object sender, EventArgs e)
        {
            btnQuit.BackgroundImage = Resources.exitwhite;
        }

        private void btnQuit_MouseLeave(object sender, EventArgs e)
        {
            btnQuit.BackgroundImage = Resources.exit;
        }

        private void btnMini_MouseEnter(object sender, EventArgs e)
        {
            btnMini.BackgroundImage = Resources.miniwhite;
        }

        private void btnMini_MouseLeave(object sender, EventArgs e)
        {
            btnMini.BackgroundImage = Resources.mini;
        }
        #endregion

        #region version check online or 
        /// <summary>
        /// Reads the radio buttons once. Online starts the version check on a background thread;
        /// offline shows the file picker controls.
        /// </summary>
        private void btnLineCheck_Click(object sender, EventArgs e)
        {
            //选中在线url升级
            if (rbnOnline.Checked)
            {
                // btnOK is shown here, but it stays disabled (as set in Load) until VersionChecked
                // finds a newer version.
                btnOK.Visible = true;
                label1.Visible = true;
                btnLineCheck.Visible = false;
                rbnOnline.Visible = rbnOffline.Visible = false;
                label2.Visible = false;

                label1.Text = MessageManager.GetMessage("UPDATE_CHECKING_UPDATES_FROM_SERVER");
                label1.Visible = true;
                isOnline = true;
                Application.DoEvents();
                //因为在升级，屏蔽掉退出升级的按钮，并让按钮切换到exit button的功能且改变鼠标经过按钮的提示
                btnQuit.Click += btnQuit_Click;
                btnQuit.Click -= btnExit_Click;
                this.toolTip1.SetToolTip(this.btnQuit, MessageManager.GetMessage("UPDATE_RUN_BACKGROUND"));

                //有线程版本的操作
                versionCheckThread = new Thread(new ThreadStart(VersionChecked));
                // Copies the UI culture to the thread so that any culture-dependent lookups made
                // on it match the UI thread.
                versionCheckThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                // As a background thread, it does not keep the process alive.
                versionCheckThread.IsBackground = true;
                versionCheckThread.Start();
            }
            else
            {
                // Offline branch: btnOfflineSetup is shown but stays disabled until
                // btnScanFiles_Click receives a non-empty file name.
                isOnline = false;
                label1.Visible = true;
                btnLineCheck.Visible = false;
                rbnOnline.Visible = rbnOffline.Visible = false;
                btnOfflineSetup.Visible = true;
                btnOfflineSetup.Enabled = false;                
                label1.Visible = false;
                label2.Text = MessageManager.GetMessage("UPDATE_SELECT_OFFLINE_UPDATES_FILES");
                label2.Visible = true;
                textBox1.Visible = true;
                btnScanFiles.Visible = true;
                linkLabel2.Visible = true;
            }
        }

        //在线升级的版本检查单元(线程)
        private void VersionChecked()
        {
            // Runs on versionCheckThread and updates controls directly. It first tests
            // reachability, then downloads and compares versions.
            bool isNetChecked = NetChecked();
            
            if (isNetChecked)
            {
                // Downloads and unpacks the INI package before the quit button is switched back,
                // so during this step btnQuit still hides to the tray.
                bool vComCheck = VersionCompared();
                btnQuit.Click -= btnQuit_Click;
                btnQuit.Click += btnExit_Click;
                this.toolTip1.SetToolTip(this.btnQuit, MessageManager.GetMessage("UPDATE_NOTIFYICON_EXIT"));
                // No newer version, or the INI package could not be fetched or unpacked
                // (VersionCompared returns false in all those cases): btnOK is hidden. btnCancel
                // is relabelled, though it stays hidden from Load.
                if (!vComCheck)
                {
                    btnOK.Visible = false;
                    label1.Visible = false;
                    label2.Text = MessageManager.GetMessage("UPDATE_IS_LASTEST_VERSION_NO_NEED_UPDATE");
                    label2.Visible = true;
                    btnOK.Enabled = false;
                    btnCancel.Text = MessageManager.GetMessage("UPDATE_OK");
                }
                else
                {
                    label1.Visible = false;
                    label2.Text = MessageManager.GetMessage("UPDATE_FIND_NEW_VERSION");
                    label2.Visible = true;
                    // The log link is offered only if the unpacked INI package contained
                    // UpdateLogs.txt.
                    if (File.Exists(localUpdateFilesLocation + "\\UpdateLogs.txt"))
                        linkLabel1.Visible = true;
                    btnRetry.Visible = false;
                    btnOK.Visible = true;
                    btnOK.Enabled = true;                    
                }
            }
            else
            {
                // Unreachable server: btnRetry is offered; it starts this method again on a new
                // thread.
                label1.Visible = false;
                label2.Text = MessageManager.GetMessage("UPDATE_FAILED_CONNECT_SERVER_TRY_AGAIN");
                label2.Visible = true;
                btnOK.Visible = false;
                btnRetry.Visible = true;
                btnRetry.Enabled = true;
            }
        }
        /// <summary>
        /// Treats the server as reachable exactly when the test download of the INI package URL
        /// returns true.
        /// </summary>
        private bool NetChecked()
        {
            DownloadToFiles downLoadTest = new DownloadToFiles();

            bool isDownLoadTest = downLoadTest.DownLoadTest(Constant.SoftwareINIURL);
            return isDownLoadTest;
        }
        /// <summary>
        /// Returns true only when the version in the server's ProductInfo.ini is higher than the
        /// installed one. Any download or unpack failure, or an empty installed version, gives
        /// false.
        /// </summary>
        private bool VersionCompared()
        {
            DownloadToFiles downLoadTest = new DownloadToFiles();
            // Creates the working folder so the INI package has somewhere to go.
            if (!Directory.Exists(localUpdateFilesLocation))
            {
                Directory.CreateDirectory(localUpdateFilesLocation);
            }
            // The INI package's file name is the last segment of its URL, taken the same way as
            // downloadFileName.
            string inifileName = Constant.SoftwareINIURL.Substring(Constant.SoftwareINIURL.LastIndexOf("/") + 1);
            bool isDownLoaded = downLoadTest.DownLoadFile(Constant.SoftwareINIURL, localUpdateFilesLocation + "\\" + inifileName);
            if (!isDownLoaded)
            {
                return false;
            }
            string iniPackage = localUpdateFilesLocation + "\\" + inifileName;
            string folder = Path.GetDirectoryName(iniPackage);
            // Extracts the package into the working folder itself, which is where ProductInfo.ini
            // is read from next.
            bool zipUncompress = Zip.Uncompress(iniPackage, folder);
            if (!zipUncompress)
            {
                return false;
            }            
            //检查下载的升级文件是否与目前安装版本的一致
            INIClass productInfo = new INIClass(localUpdateFilesLocation + "\\ProductInfo.ini");
            // Reads the Version key of the ProductInfo section from the freshly extracted INI.
            string serverVersion = productInfo.IniReadValue("ProductInfo", "Version");

            // With no installed version known, no update is offered.
            if (Constant.SoftwareVersion == string.Empty)
                return false;

            // vServer holds the installed version and vLocal the version from the downloaded INI.
            Version vServer = new Version(Constant.SoftwareVersion);
            // Only the text after the last space is parsed: "App 2.1.0" gives "2.1.0"; with no
            // space, the whole string is used. Text that does not parse makes the Version
            // constructor throw, and nothing here catches it.
            Version vLocal = new Version(serverVersion.Substring(serverVersion.LastIndexOf(" ") + 1));

            //如果服务器的升级文件INI等于本地已安装的版本，则返回没有新版本的信息
            int result = vServer.CompareTo(vLocal);
            // For example, installed 2.0.5 against INI 2.1.0 compares below zero, so true is
            // returned. Equal or older versions return false.
            if (result >= 0)
                return false;
            else
                return true;
        }
        #endregion

        #region backgroundWorker setting
        /// <summary>
        /// OK点击开始进行下载文件,使用background worker来设置下载进度条
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //因为在升级，屏蔽掉退出升级的按钮，并让按钮切换到exit button的功能且改变鼠标经过按钮的提示
            btnQuit.Click += btnQuit_Click;
            btnQuit.Click -= btnExit_Click;
            this.toolTip1.SetToolTip(this.btnQuit, MessageManager.GetMessage("UPDATE_RUN_BACKGROUND"));
            try
            {                
                // Stops a still-running version check so it cannot change the controls during the
                // download. When the field is null or the thread has already ended, the exception
                // is ignored.
                versionCheckThread.Abort();
            }
            catch
            {
 
            }

            // Connectivity is checked again right before downloading, because time may have passed
            // since the version check.
            bool isDownLoadTest = NetChecked();

            if (isDownLoadTest)
            {
                DownloadToFiles downLoadFile = new DownloadToFiles();
                cstProgBarDownload.Visible = true;
                // Disabling OK before RunWorkerAsync keeps a second click from starting the worker
                // while it is busy, which would throw.
                btnOK.Enabled = false;
                label2.Visible = false;
                label1.Text =MessageManager.GetMessage("UPDATE_DOWNLOADING");
                label1.Visible = true;
                label3.Visible = true;
                btnCancel.Visible = true;
                // btnExit is hidden during the download so only btnCancel can stop it.
                btnExit.Visible = false;
                Application.DoEvents();
                backgroundWorker1.RunWorkerAsync();
            }
            else
            {
                //恢复exit button本来的功能
                btnQuit.Click -= btnQuit_Click;
                btnQuit.Click += btnExit_Click;
                this.toolTip1.SetToolTip(this.btnQuit, MessageManager.GetMessage("UPDATE_NOTIFYICON_EXIT"));
                label1.Visible = false;
                label2.Text = MessageManager.GetMessage("UPDATE_FAILED_CONNECT_SERVER_TRY_AGAIN");
                label2.Visible = true;
                this.Activate();
                btnOK.Visible = false;
                btnRetry.Visible = true;                    
                btnRetry.Enabled = true;
            }
        }
        /// <summary>
        /// 调用DownloadTest的DownloadFile方法开始后台执行下载zip文件过程
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker is passed to DownLoadFile so it can report progress. ProgressChanged
            // expects a boxed double percentage in UserState.
            BackgroundWorker bWorker = (BackgroundWorker)sender;
            DownloadToFiles downLoadFile = new DownloadToFiles();
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(localUpdateFilesLocation);
            //这里调用了下载zip的方法,这个方法可以被stop以至于不能成功的进行后续操作
            bool isDownLoadFileOK = downLoadFile.DownLoadFile(bWorker, Constant.SoftwareUpdateZipURL,localUpdateFilesLocation + "\\" + downloadFileName + ".tmp");
            //判断zip文件是否已经下载进电脑
            if (isDownLoadFileOK)
            {
                e.Result = true;
            }
            else
            {
                e.Result = false;
            }
        }
        /// <summary>
        /// 通过此方法来显示进度条和进度的百分比
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState must be a boxed double, or the cast throws. For 45.678 the label shows
            // "45.68%" and the bar is set to 45, because the cast truncates.
            double dPercentage = (double)e.UserState;
            label3.Text = string.Format("{0}%", Convert.ToString(dPercentage.ToString("0.00")));
            cstProgBarDownload.Value = (int)dPercentage;
        }
        /// <summary>
        /// 在后台下载zip完成后，则根据下载完成的结果来设定按钮和文本框的信息
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //恢复exit button本来的功能
            btnQuit.Click -= btnQuit_Click;
            btnQuit.Click += btnExit_Click;
            this.toolTip1.SetToolTip(this.btnQuit, MessageManager.GetMessage("UPDATE_NOTIFYICON_EXIT"));

            // If DoWork threw, reading e.Result throws instead of returning false.
            if ((bool)e.Result)
            {
                label3.Text = "100%";
                // Any older package with the final name is removed first, because File.Move fails
                // when the destination already exists.
                string deleteFilePath = localUpdateFilesLocation + "\\" + downloadFileName;               
                if(File.Exists(deleteFilePath))
                    File.Delete(deleteFilePath);                
                File.Move(localUpdateFilesLocation + "\\" + downloadFileName + ".tmp", localUpdateFilesLocation + "\\" + downloadFileName);
                btnExit.Visible = true;
                btnExit.Enabled = true;
                btnCancel.Visible = false;
                cstProgBarDownload.Visible = false;
                btnOK.Visible = false;
                btnSetup.Visible = true;
                btnSetup.Enabled = true;
                label3.Visible = false;
                label1.Visible = false;
                label2.Text = MessageManager.GetMessage("UPDATE_DOWNLOAD_COMPLETE_SETUP_RIGHT_NOW");
                label2.Visible = true;
                Application.DoEvents();               
                // Brings the form back from the tray, in case the user hid it during the download.
                this.Show();
                this.Activate();
            }
            else
            {
                // Failure path: shows the network-error message and offers retry and exit. The
                // .tmp file is not removed here.
                cstProgBarDownload.Visible = false;
                label3.Visible = false;
                label1.Visible = false;
                label2.Text = MessageManager.GetMessage("UPDATE_NETWORK_ERROR_DURING_DOWNLOAD");
                label2.Visible = true;
                btnRetry.Visible = true;
                btnRetry.Enabled = true;
                btnExit.Visible = true;
                btnExit.Enabled = true;
                btnCancel.Visible = false;
                btnOK.Visible = false;
            }
        }
        #endregion
        #region Cancel/ OK / Ignore  operation

        /// <summary>
        /// 下载进度未完成时，点击cancel结束进度停止下载；
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            //弹出询问是否真的要 exit updater
            if (ExitMSGBox.ShowDial() == DialogResult.Yes)
            {
                //kill self process
                int AW_BLEND = 0x00080000;
                // AnimateWindow flags: blend fades the window, and hide removes it at the end; the
                // fade lasts 1000 ms.
                int AW_HIDE = 0x00010000;
                AnimateWindow(this.Handle, 1000, AW_BLEND | AW_HIDE);
                
                // Killing the process also ends the download in progress; the partial .tmp file is
                // left where it is.
                Process pp = Process.GetCurrentProcess();
                pp.Kill();
            }
        }

        /// <summary>
        /// 安装
        /// </summary>
        private void btnSetup_Click(object sender, EventArgs e)
        {
            //因为在升级，屏蔽掉退出升级的按钮，并让按钮切换到exit button的功能且改变鼠标经过按钮的提示
            btnQuit.Click += btnQuit_Click;
            // Switches btnQuit to hide-to-tray while extracting and installing.
            btnQuit.Click -= btnExit_Click;
            this.toolTip1.SetToolTip(this.btnQuit, MessageManager.GetMessage("UPDATE_RUN_BACKGROUND"));

            btnSetup.Enabled = false;
            label2.Visible = false;
            label1.Text = MessageManager.GetMessage("UPDATE_DECOMPRESSING");
            label1.Visible = true;
            Application.DoEvents();

            //解压前尽量保证解压的文件夹是空的
            if (Directory.Exists(localUpdateFilesLocation + "\\" + downloadFileName.Replace(".zip", "")))
            {
                //如果存在，先删除文件夹中的文件
                try
                {
                    // Clears read-only flags first so the recursive delete can remove every file.
                    // Any failure is ignored, and a second non-recursive delete is tried below.
                    string[] files = FileCover.GetUpdateFiles(localUpdateFilesLocation + "\\" + downloadFileName.Replace(".zip", ""));
                    foreach (string file in files)
                        FileCover.RemoveReadonly(file);
                    Directory.Delete(localUpdateFilesLocation + "\\" + downloadFileName.Replace(".zip", ""), true);
                }
                catch
                { 
                    //删除出错，可能文件夹是空的
                }
                //再删除文件夹
                try
                {
                    Directory.Delete(localUpdateFilesLocation + "\\" + downloadFileName.Replace(".zip", ""));
                }
                catch
                { 
                    //删除出错，可能文件夹是空的
                }
            }
            //begin uncompress zip package
            bool isUncompressed= Zip.Uncompress(localUpdateFilesLocation + "\\" + downloadFileName);
            // Extraction failed: OK is shown again so the package can be downloaded anew.
            if (!isUncompressed)
            {
                label1.Visible = false;
                label2.Text = MessageManager.GetMessage("UPDATE_FILES_DAMAGED_OR_NOT_EXIST");
                label2.Visible = true;
                btnSetup.Visible = false;

                btnCancel.Text = MessageManager.GetMessage("UPDATE_BUTTON_TEXT_CANCEL");
                btnOK.Visible = true;
                btnOK.Enabled = true;
            }
            else
            {
                label2.Visible = false;
                label1.Text = MessageManager.GetMessage("UPDATE_DECOMPRESS_SUCCESSFULLY_UPDATING");
                label1.Visible = true;
                // Exit is disabled while files are being replaced, and re-enabled on both outcomes
                // below.
                btnExit.Enabled = false;
                Application.DoEvents();

                #region close software
                //正式开始安装升级包
                //更新过程中如果发现用户正在运行被升级的软件，则关闭它
                //1.0.1版本中就是通过关闭正在显示的界面来关闭当前的软件进程 
                //1.0.2版本中通过进入的Process Id来杀进程
                try
                {
                    // Kills the program being updated, using the process id held in Constant. If
                    // no such process exists, the exception is ignored.
                    Process proc = Process.GetProcessById(Constant.SoftwareProcessID);
                    proc.Kill();   
                }
                catch
                { 
                    
                }

                //线程延时
                Thread.Sleep(1000);
                Application.DoEvents();
                #endregion
                //begin cover files
                //1.0.2版本中增加了进行升级检查时更新程序会拷贝软件进行的位置，然后用软件进程的路径替换掉程序的工作目录，然后再覆盖；
                //1.0.0和1.0.1版本中直接使用程序所在位置进行文件的覆盖
                bool isCopyFilesOK = false;
                // Copies into SoftwareCoverPath when it is set, otherwise into the updater's own
                // startup folder.
                if (Constant.SoftwareCoverPath != string.Empty)
                    isCopyFilesOK = FileCover.SetUpdateFile(localUpdateFilesLocation + "\\" + downloadFileName.Replace(".zip", ""), Constant.SoftwareCoverPath);
                else
                    isCopyFilesOK = FileCover.SetUpdateFile(localUpdateFilesLocation + "\\" + downloadFileName.Replace(".zip", ""), Application.StartupPath);

                // Copy failed: Setup is enabled again so the install can be retried once the files
                // are free.
                if (!isCopyFilesOK)
                {
                    label1.Visible = false;
                    label2.Text = MessageManager.GetMessage("UPDATE_FILES_OCCUPIED");
                    label2.Visible = true;
                    btnSetup.Enabled = true;
                    btnExit.Enabled = true;
                }
                else
                {
                    //覆盖成功后要删除升级文件夹下的文件 ，如果删除出错，提示用户手动删除，起动软件
                    //delete Update files
                    string[] updatefiles = FileCover.GetUpdateFiles(localUpdateFilesLocation + "\\" + downloadFileName.Replace(".zip", ""));
                    foreach (string file in updatefiles)
                        FileCover.RemoveReadonly(file);
                    Directory.Delete(localUpdateFilesLocation + "\\" + downloadFileName.Replace(".zip", ""), true);
                    if (File.Exists(localUpdateFilesLocation + "\\" + Constant.SoftwareINIURL.Substring(Constant.SoftwareINIURL.LastIndexOf("/") + 1)))
                        File.Delete(localUpdateFilesLocation + "\\" + Constant.SoftwareINIURL.Substring(Constant.SoftwareINIURL.LastIndexOf("/") + 1));
                    if (File.Exists(localUpdateFilesLocation + "\\ProductInfo.ini"))
                        File.Delete(localUpdateFilesLocation + "\\ProductInfo.ini");
                    if (File.Exists(localUpdateFilesLocation + "\\UpdateLogs.txt"))
                        File.Delete(localUpdateFilesLocation + "\\UpdateLogs.txt");
                    // Sets label2's result text and whether btnRestart is shown.
                    RestartSetting();
                    label1.Visible = false;
                    label2.Visible = true;
                    btnExit.Enabled = true;
                    btnSetup.Visible = false;                
                    //恢复exit button本来的功能
                    btnQuit.Click -= btnQuit_Click;
                    btnQuit.Click += btnExit_Click;
                    this.toolTip1.SetToolTip(this.btnQuit, MessageManager.GetMessage("UPDATE_NOTIFYICON_EXIT"));
                }
            }
        }
        #endregion
        #region Offline setting
        /// <summary>
        /// 扫描离线文件
        /// </summary>
        private void btnScanFiles_Click(object sender, EventArgs e)
        {
            // Restricts the dialog to .zip files and clears the previous name, so a cancelled
            // dialog leaves an empty path.
            openFileDialog1.Filter = " (*.zip)|*.zip";
            openFileDialog1.FileName = "";
            openFileDialog1.ShowDialog();
            textBox1.Text = openFileDialog1.FileName;
            offlineUpdateFiles = textBox1.Text;

            // An empty path returns early, leaving btnOfflineSetup disabled.
            if (offlineUpdateFiles == "")
                return;

            btnOfflineSetup.Enabled = true;

            label1.Visible = false;
            label2.Text = MessageManager.GetMessage("UPDATE_SOFTWARE_WILL_BE_CLOSED");
            label2.Visible = true;
        }

        /// <summary>
        /// Follows the same extract-and-copy sequence as btnSetup_Click, but adds a name check and
        /// a version check taken from the package's own ProductInfo.ini.
        /// </summary>
        private void btnOfflineSetup_Click(object sender, EventArgs e)
        {
            //因为在升级，屏蔽掉退出升级的按钮，并让按钮切换到exit button的功能且改变鼠标经过按钮的提示
            btnQuit.Click += btnQuit_Click;
            btnQuit.Click -= btnExit_Click;
            this.toolTip1.SetToolTip(this.btnQuit, MessageManager.GetMessage("UPDATE_RUN_BACKGROUND"));
            linkLabel2.Visible = false;
            btnScanFiles.Visible = false;
            textBox1.Visible = false;
            btnOfflineSetup.Enabled = false;            
            label2.Visible = false;
            label1.Text = MessageManager.GetMessage("UPDATE_DECOMPRESSING");
            label1.Visible = true;
            Application.DoEvents();

            //解压前尽量保证解压的文件夹是空的
            if (Directory.Exists(offlineUpdateFiles.Replace(".zip", "")))
            {
                //如果存在，先删除文件夹中的文件
                try
                {
                    string[] files = FileCover.GetUpdateFiles(offlineUpdateFiles.Replace(".zip", ""));
                    foreach (string file in files)
                        FileCover.RemoveReadonly(file);
                    Directory.Delete(offlineUpdateFiles.Replace(".zip", ""), true);
                }
                catch
                {
                    //删除出错，可能文件夹是空的
                }
                //再删除文件夹
                try
                {
                    Directory.Delete(offlineUpdateFiles.Replace(".zip", ""));
                }
                catch
                {
                    //删除出错，可能文件夹是空的
                }
            }
            //begin uncompress zip package
            bool isUncompressed = Zip.Uncompress(offlineUpdateFiles);
            // Extraction failed: the file picker is shown again so another zip can be chosen.
            if (!isUncompressed)
            {
                label1.Visible = false;
                label2.Text = MessageManager.GetMessage("UPDATE_OFFLINE_UPDATE_FILES_DAMAGE_OR_NOT_EXIT");
                label2.Visible = true;
                btnSetup.Visible = false;

                textBox1.Visible = true;
                btnScanFiles.Visible = true;
            }
            else
            {
                btnExit.Enabled = false;
                label2.Visible = false;
                label1.Text = MessageManager.GetMessage("UPDATE_DECOMPRESS_SUCCESSFULLY_UPDATING");
                label1.Visible = true;
                Application.DoEvents();

                #region check if has ini file under the uncompressed folder
                INIClass productInfo = null;
                string strFileName = offlineUpdateFiles.Substring(offlineUpdateFiles.LastIndexOf("\\") + 1);
                string updateSoftwareName = string.Empty;

                // A package without ProductInfo.ini is rejected before anything is killed or
                // copied.
                if (File.Exists(offlineUpdateFiles.Replace(".zip", "") + "\\ProductInfo.ini"))
                {
                    productInfo = new INIClass(offlineUpdateFiles.Replace(".zip", "") + "\\ProductInfo.ini");
                    updateSoftwareName = productInfo.IniReadValue("ProductInfo", "Name");
                }
                else
                {
                    label1.Visible = false;
                    label2.Text = MessageManager.GetMessage("UPDATE_INVALID_OFFLINE_PACKAGE");
                    label2.Visible = true;
                    btnOfflineSetup.Enabled = false;
                    btnExit.Enabled = true;
                    btnScanFiles.Visible = true;
                    textBox1.Visible = true;
                    Application.DoEvents();
                    return;
                }
                #endregion

                #region compare offline .ini name with current software's name
                // Slashes are turned into spaces on both sides before comparing, so "Foo/Bar"
                // matches "Foo Bar". A mismatch deletes the extracted folder and asks for another
                // file.
                if (Constant.SoftwareName.Replace("/", " ") != updateSoftwareName.Replace("/", " "))
                {
                    label1.Visible = false;
                    label2.Text = MessageManager.GetMessage("UPDATE_OFFLINE_UPDATE_FILES_NOT_MATCH_SOFTWARE");
                    label2.Visible = true;
                    textBox1.Text = "";
                    btnOfflineSetup.Enabled = false;
                    btnExit.Enabled = true;
                    btnScanFiles.Visible = true;
                    textBox1.Visible = true;
                    Directory.Delete(offlineUpdateFiles.Replace(".zip", ""), true);
                    return;                    
                }
                #endregion

                //检查offline 升级文件夹下ini文件和目前应用安装文件夹的ini文件的version结果比对
                bool vComCheck = VersionCompared(offlineUpdateFiles.Replace(".zip", "") + "\\ProductInfo.ini");
                if (!vComCheck)
                {
                    label1.Visible = false;
                    label2.Text = MessageManager.GetMessage("UPDATE_CURRENT_SOFTWARE_VERSION_HIGHER_THAN_OFFLINE_UPDATE_PACKAGE");
                    label2.Visible = true;
                    btnSetup.Visible = false;
                    btnExit.Enabled = true;
                    Directory.Delete(offlineUpdateFiles.Replace(".zip", ""), true);
                    return;                    
                }
                else
                {
                    if (File.Exists(offlineUpdateFiles.Replace(".zip", "") + "\\UpdateLogs.txt"))
                        linkLabel1.Visible = true;

                    #region close software
                    //正式开始安装升级包
                    //更新过程中如果发现用户正在运行被升级的软件，则关闭它
                    //1.0.1版本中就是通过关闭正在显示的界面来关闭当前的软件进程 
                    //1.0.2版本中通过进入的Process Id来杀进程
                    try
                    {
                        // Same kill step as the online install. The wait that follows is 500 ms
                        // rather than one second.
                        Process proc = Process.GetProcessById(Constant.SoftwareProcessID);
                        proc.Kill();
                    }
                    catch
                    { 
                        
                    }

                    //线程延时
                    Thread.Sleep(500);
                    Application.DoEvents();
                    #endregion
                    //begin cover files
                    //1.0.2版本中增加了进行升级检查时更新程序会拷贝软件进行的位置，然后用软件进程的路径替换掉程序的工作目录，然后再覆盖；
                    //1.0.0和1.0.1版本中直接使用程序所在位置进行文件的覆盖
                    bool isCopyFilesOK = false;
                    // The copy destination is chosen the same way as for an online install.
                    if (Constant.SoftwareCoverPath != string.Empty)
                        isCopyFilesOK = FileCover.SetUpdateFile(offlineUpdateFiles.Replace(".zip", ""), Constant.SoftwareCoverPath);
                    else
                        isCopyFilesOK = FileCover.SetUpdateFile(offlineUpdateFiles.Replace(".zip", ""), Application.StartupPath);

                    if (!isCopyFilesOK)
                    {
                        label1.Visible = false;
                        label2.Text = MessageManager.GetMessage("UPDATE_FILES_OCCUPIED");
                        label2.Visible = true;
                        // Copy failed: offline setup is enabled again so it can be retried.
                        btnOfflineSetup.Enabled = true;
                        btnExit.Enabled = true;
                    }
                    else
                    {
                        //覆盖成功后要删除升级文件夹下的文件 ，如果删除出错，提示用户手动删除，起动软件
                        //delete Update files
                        string[] updatefiles = FileCover.GetUpdateFiles(offlineUpdateFiles.Replace(".zip", ""));
                        foreach (string file in updatefiles)
                            FileCover.RemoveReadonly(file);
                        // Only the extracted folder is removed; the chosen zip stays.
                        Directory.Delete(offlineUpdateFiles.Replace(".zip", ""), true);
                        RestartSetting();
                        label1.Visible = false;
                        label2.Visible = true;
                        btnExit.Enabled = true;
                        btnOfflineSetup.Visible = false;                           
                        //恢复exit button本来的功能
                        btnQuit.Click -= btnQuit_Click;
                        btnQuit.Click += btnExit_Click;
                        this.toolTip1.SetToolTip(this.btnQuit, MessageManager.GetMessage("UPDATE_NOTIFYICON_EXIT"));
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the package version is higher than the installed version. Both
        /// strings are parsed from the text after their last space, so "App 1.2.3" gives 1.2.3.
        /// </summary>
        private bool VersionCompared(string offlineINI)
        {
            //检查下载的升级文件是否与目前安装版本的一致         
            INIClass productInfo = new INIClass(offlineINI);
            string offlineVersion = productInfo.IniReadValue("ProductInfo", "Version");

            // An empty installed version rejects the package.
            if (Constant.SoftwareVersion == string.Empty)
            {
                return false;
            }
            // Text that does not parse makes the Version constructor throw, and nothing in the
            // calling handler catches it.
            Version vLocal = new Version(Constant.SoftwareVersion.Substring(Constant.SoftwareVersion.LastIndexOf(" ") + 1));
            Version vServer = new Version(offlineVersion.Substring(offlineVersion.LastIndexOf(" ") + 1));

            //如果本地的升级文件INI等于离线升级文件的版本，则返回没有新版本的信息
            int result = vLocal.CompareTo(vServer);
            // Installed 1.2.0 against package 1.3.0 is below zero, so true is returned; equal
            // versions give false.
            if (result >= 0)
                return false;
            else
                return true;
        } 
        #endregion

        /// <summary>
        /// 判断session是否为空，如果不空则可以执行重启操作
        /// </summary>
        private void RestartSetting()
        {
            //当前触发迅即升级的用户
            string proc_user = string.Format(@"{0}\{1}", System.Environment.MachineName, System.Environment.UserName);
            //桌面session上的用户
            string currentUser=string.Empty;
            // Reads the UserName of each Win32_ComputerSystem instance through WMI; the loop keeps
            // the last one read.
            ManagementClass managementClass = new ManagementClass("Win32_ComputerSystem");
            ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
            foreach (ManagementObject managementObjectloop in managementObjectCollection)
            {
                // A null UserName, as when no one is logged on interactively, becomes an empty
                // string, so the names do not match.
                currentUser = Convert.ToString(managementObjectloop["UserName"]);
            }
            //如果这两个地方显示的相同的用户，则显示 信息
            if (proc_user == currentUser)
            {
                label2.Text = string.Format(MessageManager.GetMessage("UPDATE_UPDATE_SUCCESSFULLY_RESTART_SOFTWARE"));
                btnRestart.Visible = true;
            }
            else
            {
                label2.Text = MessageManager.GetMessage("UPDATE_UPDATE_SUCCESSFULLY_RESTART_SOFTWARE_MANUAL");
                btnRestart.Visible = false;
            }
        }

        #region 退出升级程序
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Flags for AnimateWindow: blend fades the window out and hide removes it once the
            // animation ends.
            int AW_BLEND = 0x00080000;//淡出效果
            int AW_HIDE = 0x00010000;  //隐藏窗口
            // Plays a 500 ms fade-out before the process is killed.
            AnimateWindow(this.Handle, 500, AW_BLEND | AW_HIDE);
            
            // Killing the process bypasses FormClosing, which would otherwise cancel the exit and
            // send the form to the tray.
            Process pp = Process.GetCurrentProcess();
            pp.Kill(); 
        }

        #region windows animate effect
        /// <summary>
        /// animatewindow
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool AnimateWindow(IntPtr hwnd, int dwTime, int dwFlags);
        #endregion
        #endregion

        /// <summary>
        /// Runs the full version check again on a new thread, even when the retry follows a failed
        /// download.
        /// </summary>
        private void btnRetry_Click(object sender, EventArgs e)
        {
            label2.Visible = false;
            label1.Text = MessageManager.GetMessage("UPDATE_RECONNECTING_SERVER");
            label1.Visible = true;
            btnRetry.Enabled = false;
            Application.DoEvents();
            versionCheckThread = new Thread(new ThreadStart(VersionChecked));
            versionCheckThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            versionCheckThread.IsBackground = true;
            versionCheckThread.Start();
        }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            //查看进程所在位置然后启动进程
            try
            {
                // Starts the updated program from SoftwareProcessPath; a failed start is ignored
                // and the updater still ends.
                Process.Start(Constant.SoftwareProcessPath);
            }
            catch
            {
 
            }
            //kill self process
            Process pp = Process.GetCurrentProcess();
            pp.Kill();

        }

        #region linklabel
        /// <summary>
        /// The offline branch checks for UpdateLogs.txt in the extracted folder, the startup folder
        /// and SoftwareProcessPath. The online branch checks the working folder first, then the
        /// same two fallbacks. Any start failure is ignored.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!isOnline)
            {
                //offline setup log
                try
                {
                    if (File.Exists(offlineUpdateFiles.Replace(".zip", "") + "\\UpdateLogs.txt"))
                        Process.Start(localUpdateFilesLocation + "\\" + Path.GetFileName(offlineUpdateFiles).Replace(Path.GetExtension(Path.GetFileName(offlineUpdateFiles)), "") + "\\UpdateLogs.txt");
                    else if (File.Exists(Application.StartupPath + "\\UpdateLogs.txt"))
                        Process.Start(Application.StartupPath + "\\UpdateLogs.txt");
                    else if (File.Exists(Constant.SoftwareProcessPath + "\\UpdateLogs.txt"))
                        Process.Start(Constant.SoftwareProcessPath + "\\UpdateLogs.txt");
                }
                catch
                { 
                    
                }
            }
            else
            {
                //online setup log
                try
                {
                    if (File.Exists(localUpdateFilesLocation + "\\UpdateLogs.txt"))
                        Process.Start(localUpdateFilesLocation + "\\UpdateLogs.txt");
                    else if (File.Exists(Application.StartupPath + "\\UpdateLogs.txt"))
                        Process.Start(Application.StartupPath + "\\UpdateLogs.txt");
                    else if (File.Exists(Constant.SoftwareProcessPath + "\\UpdateLogs.txt"))
                        Process.Start(Constant.SoftwareProcessPath + "\\UpdateLogs.txt");                   
                }
                catch
                { 

                }
            }
        } 
        #endregion

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the update zip URL with IExplore.exe so the package can be fetched manually
            // for offline use.
            System.Diagnostics.Process.Start("IExplore.exe", Constant.SoftwareUpdateZipURL);
        }
    }
}
