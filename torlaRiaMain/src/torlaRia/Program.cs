/*
 * Starts the desktop application: it sets up file logging, builds the user profile from the
 * shipped configuration files when none exists yet, loads the interface language and then runs the
 * main form. A named mutex keyed on the assembly's full name lets only one instance reach the
 * form; a second one shows a message and exits. Exceptions from the UI thread and the application
 * domain are logged, and the main form can ask for a restart, which closes it and launches the
 * executable again. Profile migration and language setup run before the mutex check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using torlaRia.Main;
using torlaRia.Main.Resource;
using System.Threading;
using System.Reflection;
using System.IO;
namespace torlaRia
{
    static class Program
    {
        public delegate void ShowStatusInfoDelegate(string content);

        /// <summary>应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // This message is logged before logging is configured by the call that follows.
            LogWrapper.Info("Initialize the log component......");
            Selbera.Log.LogLevel logLevel = Selbera.Log.LogLevel.Info;
            LogWrapper.Initialize(
                GlobalParameters.Instance.CompanyDirName, //company dir name
                GlobalParameters.Instance.ClientProductDirName, //product dir name
                "Logs", //log files location
                logLevel, //log level
                10,   //max (10) files
                2097152, //max (2M) file size
                Selbera.Log.Targets.FileArchivePeriod.Day);//archive file by date
            MyEnvironment myEnvironment = new MyEnvironment();
            LogWrapper.Info(myEnvironment.ToString());
            LogWrapper.Info("Initial start Telveria Land......");

            // Hooked before any other start-up work so that failures during migration and language
            // setup are also logged.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //migration profile
            try
            {
                string profile = GlobalParameters.ProfileFilePath;
                string appPath = Application.StartupPath;
                LogWrapper.Info("Process the contents of the migration configuration file......");
                // Migration runs only when the profile file does not exist, so an existing profile
                // is never overwritten by these defaults.
                if (!File.Exists(profile))
                {
                    // Each setting is read from the shipped language file or default profile under
                    // the startup folder and written to the same section and key in the user
                    // profile.
                    string Langs = iProfile.GetValue("Langs", "Culture", string.Format("{0}\\Config\\Langs\\Langs", appPath));
                    string SUPPORT_LANGUAGES_NAME = iProfile.GetValue("Langs", "SUPPORT_LANGUAGES_NAME", string.Format("{0}\\Config\\Langs\\Langs", appPath));
                    string SUPPORT_LANGUAGES_TEXT = iProfile.GetValue("Langs", "SUPPORT_LANGUAGES_TEXT", string.Format("{0}\\Config\\Langs\\Langs", appPath));
                    iProfile.SetValue("Langs", "Culture", Langs, profile);
                    iProfile.SetValue("Langs", "SUPPORT_LANGUAGES_NAME", SUPPORT_LANGUAGES_NAME, profile);
                    iProfile.SetValue("Langs", "SUPPORT_LANGUAGES_TEXT", SUPPORT_LANGUAGES_TEXT, profile);

                    string defaultDirectory = iProfile.GetValue("Globalization", "DefaultDirectory", string.Format("{0}\\Profile", appPath));
                    iProfile.SetValue("Globalization", "DefaultDirectory", defaultDirectory, profile);

                    //默认波特率和停止位设置
                    string Baudrate = iProfile.GetValue("Instrument", "Baudrate", string.Format("{0}\\Profile", appPath));
                    string StopBits = iProfile.GetValue("Instrument", "StopBits", string.Format("{0}\\Profile", appPath));
                    iProfile.SetValue("Instrument", "Baudrate", Baudrate, profile);
                    iProfile.SetValue("Instrument", "StopBits", StopBits, profile);

                    //默认模式设置(上下位机模式)
                    string mode = iProfile.GetValue("Mode", "Mode", string.Format("{0}\\Profile", appPath));
                    // The mode read from section "Mode" is stored under section "Globalization"
                    // with key "Test", not under its source name.
                    iProfile.SetValue("Globalization", "Test", mode, profile);

                    //默认仪器昵称
                    List<string> gaugeName = iProfile.GetKeysList("Name", string.Format("{0}\\GaugeConfig.ini", appPath));
                    foreach (string s in gaugeName)
                    {
                        string name = iProfile.GetValue("Name", s, string.Format("{0}\\GaugeConfig.ini", appPath));
                        iProfile.SetValue("GaugeName", s, name, profile);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                // A failure while migrating ends Main, so the application does not start with a
                // partially written profile.
                return;
            }

            //init multi langs
            InitializeLangs();

            bool isNotMultOpen;
            // The mutex is created already owned; isNotMultOpen is false when another process
            // already holds a mutex of this name.
            Mutex mutex = new Mutex(true, Assembly.GetExecutingAssembly().FullName, out isNotMultOpen);
            if (!isNotMultOpen)
            {   //ExitApplication && ExitThread
                MessageBox.Show(iResource.GetString("Program_MultiOpenPrompt"),iResource.GetString("Info"),MessageBoxButtons.OK,MessageBoxIcon.Information);
                Application.ExitThread();
            }
            else
            {
                Control.CheckForIllegalCrossThreadCalls = false;
                // Routes UI-thread exceptions to Application_ThreadException, which logs them,
                // instead of the default exception dialog.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += Application_ThreadException;
                AppDomain currentDomain = AppDomain.CurrentDomain;
                currentDomain.UnhandledException += new UnhandledExceptionEventHandler(unhandledException);
                try
                {
                    FormEntry mainForm = new FormEntry();
                    // The form raises RebootSystem to request a restart, handled by
                    // mainForm_RebootSystem.
                    mainForm.RebootSystem += mainForm_RebootSystem;
                    Application.Run(mainForm);
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
                // Keeps the mutex object reachable until Run returns, so the instance lock is held
                // for the whole session.
                GC.KeepAlive(mutex);
            }
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            if (e.Exception != null)
            {
                LogWrapper.Exception(e.Exception);
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject != null)
            {
                // ExceptionObject may be a non-Exception object, in which case the cast yields
                // null and null is what gets logged.
                Exception ex = e.ExceptionObject as Exception;
                LogWrapper.Exception(ex);
            }
        }
        static void unhandledException(object sender, UnhandledExceptionEventArgs e)
        {
        }
        /// <summary>
        /// 重启系统
        /// </summary>
        static void mainForm_RebootSystem(Form mainForm)
        {
            try
            {
                // The form is closed before the new process is launched from the startup folder.
                mainForm.Close();
                System.Diagnostics.Process.Start(Application.StartupPath + "\\torlaRiaApp.exe");
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
        /// <summary>
        /// 多语言初始化
        /// </summary>
        static void InitializeLangs()
        {
            string profilePath = GlobalParameters.ProfileFilePath;
            string langsInitializeFile = Application.StartupPath + "\\Config\\Langs\\LangsInitialize.ini";
            string languageFile = GlobalParameters.LanguagefileFilePath;
            string tempLanguageFile = Application.StartupPath + "\\Config\\Langs\\Lang.ini";
            // The first run copies the language template from the startup folder to the configured
            // language file path.
            if (!File.Exists(languageFile))
            {
                File.Copy(tempLanguageFile, languageFile, true);
            }
            //默认初始颜色显示
            System.Drawing.Color formcolor = System.Drawing.Color.FromArgb(0, 0, 0);
            LanguageSelect.SoftwareLangService.Initialize(langsInitializeFile, languageFile, formcolor);
            //根据系统的culture设置当前语言
            LanguageSelect.SoftwareLangService.SetLanguage();
            // The language chosen by the service is written back to the profile's Langs section
            // under the Culture key.
            iProfile.SetValue("Langs", "Culture", LanguageSelect.SoftwareLangService.CurrentLanguageName, profilePath);
        }
    }
}
