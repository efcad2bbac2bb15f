/*
 * Starts the WPF application: before any main window opens, it builds or refreshes a profile file
 * from the bundled config files, applies the UI language stored there, sets up error-log clearing
 * and stops a second instance. OnStartup works in a fixed order: the profile must be prepared
 * before InitializeLangs and the culture lookup, since both read GlobalParameters.ProfileFilePath.
 * InitializeAPP lets outside code run the same sequence. If preparing the profile throws, the
 * message is shown and startup goes no further.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using LanguageSelect;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using ZigBeeDemo;


namespace EBDemo
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Runs the same startup sequence the framework runs, for callers that hold their own
        /// StartupEventArgs.
        /// </summary>
        public void InitializeAPP(StartupEventArgs e)
        {
            this.OnStartup(e);
        }

        protected override void OnStartup(StartupEventArgs e)
        {

            // These WinForms settings come first because SetCompatibleTextRenderingDefault throws
            // if any WinForms window has already been created.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                string profilePath = GlobalParameters.ProfileFilePath;
                // StartupPath is the folder of the executable, and every bundled config file below
                // is located under it.
                string defaultPath = System.Windows.Forms.Application.StartupPath;

               

                // On first run there is no profile yet, so it is seeded with the language
                // settings, three Globalization entries read from the Profile file, and each key
                // of the GaugeName section of GaugeConfig.ini.
                if (!File.Exists(profilePath))
                {
                    // Culture is read from the Langs file, while the two supported-language lists
                    // are read from LangsInitialize.ini.
                    string cultureValue = iProfile.GetValue("Langs", "Culture", string.Format("{0}\\Config\\Langs\\Langs", defaultPath));
                    string supportLanguagesName = iProfile.GetValue("Langs", "SUPPORT_LANGUAGES_NAME", string.Format("{0}\\Config\\Langs\\LangsInitialize.ini", defaultPath));
                    string supportLanguagesText = iProfile.GetValue("Langs", "SUPPORT_LANGUAGES_TEXT", string.Format("{0}\\Config\\Langs\\LangsInitialize.ini", defaultPath));
                   
                    iProfile.SetValue("Langs", "Culture", cultureValue, profilePath);
                    iProfile.SetValue("Langs", "SUPPORT_LANGUAGES_NAME", supportLanguagesName, profilePath);
                    iProfile.SetValue("Langs", "SUPPORT_LANGUAGES_TEXT", supportLanguagesText, profilePath);

                    string defaultDirectory = iProfile.GetValue("Globalization", "DefaultDirectory",string.Format("{0}\\Profile",defaultPath));
                    iProfile.SetValue("Globalization", "DefaultDirectory", defaultDirectory, profilePath);
                    string cmdPath = iProfile.GetValue("Globalization", "Command",string.Format("{0}\\Profile",defaultPath));
                    iProfile.SetValue("Globalization", "Command", cmdPath, profilePath);
                    string testPath = iProfile.GetValue("Globalization", "Test",string.Format("{0}\\Profile",defaultPath));
                    iProfile.SetValue("Globalization", "Test", testPath, profilePath);

                    //将GaugeConfig.ini中的仪表名称复制到配置文件
                    List<string> gaugeName_keys = iProfile.GetKeysList("GaugeName", string.Format("{0}\\GaugeConfig.ini", defaultPath));
                    // Each key is copied with its value, so an empty section copies nothing.
                    foreach (string key in gaugeName_keys)
                    {
                        string value = iProfile.GetValue("GaugeName", key, string.Format("{0}\\GaugeConfig.ini", defaultPath));
                        iProfile.SetValue("GaugeName", key, value, profilePath);
                    }

                }
                else
                {
                    // When the profile already exists, only the two supported-language lists are
                    // refreshed from LangsInitialize.ini, so the chosen Culture and the other keys
                    // are kept.
                    string supportLanguagesName = iProfile.GetValue("Langs", "SUPPORT_LANGUAGES_NAME", string.Format("{0}\\Config\\Langs\\LangsInitialize.ini", defaultPath));
                    string supportLanguagesText = iProfile.GetValue("Langs", "SUPPORT_LANGUAGES_TEXT", string.Format("{0}\\Config\\Langs\\LangsInitialize.ini", defaultPath));

                    string supportLanguagesName_Old = iProfile.GetValue("Langs", "SUPPORT_LANGUAGES_NAME", profilePath);
                    string supportLanguagesText_Old = iProfile.GetValue("Langs", "SUPPORT_LANGUAGES_TEXT", profilePath);

                    // A key is written back only when the bundled value differs from the stored
                    // one.
                    if (!supportLanguagesName.Equals(supportLanguagesName_Old))
                    {
                        iProfile.SetValue("Langs", "SUPPORT_LANGUAGES_NAME", supportLanguagesName, profilePath);
                    }
                    if (!supportLanguagesText.Equals(supportLanguagesText_Old))
                    {
                        iProfile.SetValue("Langs", "SUPPORT_LANGUAGES_TEXT", supportLanguagesText, profilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Returning here skips language setup, the mutex check and base.OnStartup, so this
                // method opens no main window.
                MessageBox.Show(string.Format("Message:{0}\r\n StackTrace:{1}",ex.Message,ex.StackTrace));
                return;
            }

            // 初始化当前程序语言
            InitializeLangs();
            
            // 获取当前程序语言
            string language = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);

            string lg = language; ;
            // Profile culture names are mapped to names CultureInfo accepts, for example "zh-CHS"
            // becomes "zh-CN"; any other value passes through unchanged.
            switch (language)
            {
                case "en-US": lg = "en-US";
                    break;
                case "zh-CHS": lg = "zh-CN";
                    break;
                case "ko-KR": lg = "ko-KR";
                    break;
                case "zh-CHT": lg = "zh-TW";
                    break;
            }
            // Processes pending WinForms messages before the thread's UI culture is switched.
            System.Windows.Forms.Application.DoEvents();

            // 使当前程序按设定语言显示
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lg);

            string autoClearErrorLog = iProfile.GetValue("Globalization", "AutoClearErrorLog", GlobalParameters.ProfileFilePath);
            string autoClearErrorLogTime = iProfile.GetValue("Globalization", "AutoClearErrorLogTime", GlobalParameters.ProfileFilePath);
            string autoClearErrorLogUnit = iProfile.GetValue("Globalization", "AutoClearErrorLogUnit", GlobalParameters.ProfileFilePath);

            // Retention in days defaults to 30; Week multiplies by 7 and Month by 30, so a time of
            // "2" with unit "Month" gives 60, while an unparsable time or an unknown unit keeps
            // 30.
            int insertValue = 30;
            if (!string.IsNullOrEmpty(autoClearErrorLogTime) && !string.IsNullOrEmpty(autoClearErrorLogUnit))
            {
                int autoTime = int.MinValue;
                if (int.TryParse(autoClearErrorLogTime, out autoTime))
                {
                    switch (autoClearErrorLogUnit)
                    {
                        case "Day":
                            insertValue = autoTime;
                            break;
                        case "Week":
                            insertValue = autoTime * 7;
                            break;
                        case "Month":
                            insertValue = autoTime * 30;
                            break;
                    }
                }
            }
            // Automatic clearing is turned on only when the AutoClearErrorLog value reads "true"
            // in any letter case.
            ErrorLog.Initialize(autoClearErrorLog.ToUpper().Equals("TRUE"),insertValue);

                //禁止重复启动程序
            bool bCreatedNew;
            // The mutex is named after the executing assembly's full name, so a second copy of the
            // same build finds it already present and gets bCreatedNew false, while the first copy
            // owns it from creation.
            Mutex oMutex = new Mutex(true, Assembly.GetExecutingAssembly().FullName, out bCreatedNew);
            if (!bCreatedNew)
            {
                // A second instance shows a notice and shuts down without opening a window.
                MessageBox.Show(ZigBeeDemo.Properties.Resources.Program_MultiOpenPrompt, ZigBeeDemo.Properties.Resources.Info, MessageBoxButton.OK, MessageBoxImage.Information);
                Application.Current.Shutdown();
            }
            else
            {
                try
                {
                    frmWMDWizards wizard = new frmWMDWizards();
                    // The wizard is shown modally only when it reports that configuration is
                    // needed; base.OnStartup runs after it closes, which in WPF raises the Startup
                    // event and opens the StartupUri window.
                    if (wizard.IsNeedConfiguration())
                    {
                        wizard.ShowDialog();
                    }

                    base.OnStartup(e);
                }
                catch (Exception ex)
                {
                    // Failures here are logged, not shown, and base.OnStartup is skipped if the
                    // wizard threw.
                    ErrorLog.Exception(ex);
                }
                finally
                {
                    // The mutex is held until the application exits, whether or not the
                    // wizard was shown, and is closed then, so a copy started after exit can run.
                    Exit += delegate { oMutex.ReleaseMutex(); oMutex.Close(); };
                }
            }
        }

        /// <summary>
        /// 初始化当前程序语言
        /// </summary>
        static void InitializeLangs()
        {
            
        

           // The list of available languages sits under the executable folder, while the chosen
           // language is stored in the profile file.
           var filePath = System.Windows.Forms.Application.StartupPath + "\\Config\\Langs\\LangsInitialize.ini";
           var iniPath = GlobalParameters.ProfileFilePath;

            // Black is passed as the title color.
            System.Drawing.Color titleColor = System.Drawing.Color.FromArgb(0, 0, 0);

            // Both file paths are handed to the service before SetLanguage is called.
            SoftwareLangService.Initialize(filePath, iniPath, titleColor);

            SoftwareLangService.SetLanguage();
        }
    }
}
