/*
 * Starts an external LiveUpdater program when the toggle button is clicked. Before starting it,
 * Update copies the bundled updater folder into the application data directory if no copy is there
 * yet, or if the bundled executable has a higher major, minor or build number, comparing versions
 * through GetVersionFromFile. It then collects this process's id and executable path, the title, a
 * three-part version, two URLs from the update profile, the UI culture, the startup path and the
 * company name. These are joined into one key=value string, Base64-encoded and passed as the
 * updater's only argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using ZigBeeDemo.Properties;
using ZigBeeDemo;

namespace EBDemo
{
    /// <summary>
    /// Interaction logic for ucUpdater.xaml
    /// </summary>
    public partial class ucUpdater : UserControl
    {
        public ucUpdater()
        {
            InitializeComponent();          
        }

        /// <summary>
        /// Each click runs Update again and starts a new updater process, whether or not one is
        /// already running.
        /// </summary>
        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            Update();   
        }

        /// <summary>
        /// Throws when the file has no version resource or its FileVersion text cannot be parsed.
        /// </summary>
        private System.Version GetVersionFromFile(string filePath)
        {
            // The FileVersion text is parsed into parts; for example "1.2.3" gives Major 1, Minor
            // 2 and Build 3.
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(filePath);
            return new System.Version(info.FileVersion);
        }

        private void Update()
        {
            #region copy liveUpdate file to data directory
            // Copies the bundled LiveUpdater into the data directory when no copy is there or the
            // bundled one is newer. Any failure is swallowed so the launch below still runs with
            // whatever copy exists.
            try
            {
                // The copy step runs only when a LiveUpdater folder sits beside the executable;
                // otherwise the launch below uses whatever copy it finds.
                if (Directory.Exists(System.Windows.Forms.Application.StartupPath + @"\LiveUpdater"))
                {
                    if (!File.Exists(string.Format(@"{0}\LiveUpdater.exe", GlobalParameters.SoftwareApplicationDataDirectoryPath)))
                    {
                        // With no copy in the data directory yet, the folder is copied without
                        // comparing versions.
                        FileCover.SetUpdateFile(System.Windows.Forms.Application.StartupPath + @"\LiveUpdater", GlobalParameters.SoftwareApplicationDataDirectoryPath);
                    }
                    else
                    {
                        // This is the bundled executable beside the application; the next line
                        // reads the copy already in the data directory.
                        System.Version dataFileEdition = GetVersionFromFile(string.Format(@"{0}\LiveUpdater\LiveUpdater.exe", System.Windows.Forms.Application.StartupPath));
                        System.Version currFileEdition = GetVersionFromFile(string.Format(@"{0}\LiveUpdater.exe", GlobalParameters.SoftwareApplicationDataDirectoryPath));
                        if ((dataFileEdition.Major > currFileEdition.Major)
                         || (dataFileEdition.Major == currFileEdition.Major) && (dataFileEdition.Minor > currFileEdition.Minor)
                         || (dataFileEdition.Major == currFileEdition.Major) && (dataFileEdition.Minor == currFileEdition.Minor) && (dataFileEdition.Build > currFileEdition.Build))
                        {
                            FileCover.SetUpdateFile(System.Windows.Forms.Application.StartupPath + @"\LiveUpdater", GlobalParameters.SoftwareApplicationDataDirectoryPath);
                        }
                    }
                }
            }
            catch { }
            #endregion

            try
            {
                // Prefers the data-directory copy and falls back to the one beside the
                // application.
                string file = string.Format(@"{0}\LiveUpdater.exe", GlobalParameters.SoftwareApplicationDataDirectoryPath);
                if (!File.Exists(file))
                {
                    file = string.Format(@"{0}\LiveUpdater.exe", System.Windows.Forms.Application.StartupPath);
                }

                // When neither location has the executable, the missing-updater message below is
                // shown instead.
                if (File.Exists(file))
                {
                    Process MainPro = Process.GetCurrentProcess();
                    string SoftwareName = GlobalParameters.AssemblyTitle;
                    System.Version ver = GlobalParameters.AssemblyVersion;
                    // Three-part version, e.g. 2.1.5 for assembly version 2.1.5.0.
                    string SoftwareVersion = string.Format("{0}.{1}.{2}", ver.Major, ver.Minor, ver.Build);
                    // Both URLs come from the "Update" section of the update profile file; if
                    // either is empty, the check below returns before anything starts.
                    string UpdateZipURL = iProfile.GetValue("Update", "UpdateZipURL", GlobalParameters.SoftwareUpdateProfileFilePath);
                    string INIURL = iProfile.GetValue("Update", "INIURL", GlobalParameters.SoftwareUpdateProfileFilePath);
                    Assembly asm = Assembly.GetExecutingAssembly();
                    // Without a company attribute on the assembly, aca is null and the next line
                    // throws into the catch at the end.
                    AssemblyCompanyAttribute aca = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyCompanyAttribute));
                    string CompanyName = aca.Company;
                    string CoverPath = System.Windows.Forms.Application.StartupPath;
                    //不良数据探测：任一参数为空则不启动更新程序。
                    if (MainPro.Id.ToString() == string.Empty || SoftwareName == string.Empty || SoftwareVersion == string.Empty || UpdateZipURL == string.Empty || INIURL == string.Empty || CompanyName == string.Empty
                      || MainPro.MainModule.FileName == string.Empty) return;
                    // The updater receives this process's id and executable path together with the
                    // update sources, culture and cover path.
                    List<string> ParaList = new List<string>();

                    ParaList.Add(string.Format("SoftWarePID={0}", MainPro.Id.ToString())); ;
                    // This is the full path of the running executable, as opposed to the startup
                    // directory passed as the cover path.
                    ParaList.Add(string.Format("SoftWareFileName={0}", MainPro.MainModule.FileName));

                    ParaList.Add(string.Format("SoftWareName={0}", SoftwareName));
                    ParaList.Add(string.Format("SoftWareVersion={0}", SoftwareVersion));
                    ParaList.Add(string.Format("SoftWareUpdatePackURL={0}", UpdateZipURL));
                    ParaList.Add(string.Format("SoftWareUpdateINIURL={0}", INIURL));
                    // The culture is written by its name, for example "en-US".
                    ParaList.Add(string.Format("SoftWareCulture={0}", Thread.CurrentThread.CurrentUICulture));
                    ParaList.Add(string.Format("SoftWareCoverPath={0}", CoverPath));
                    ParaList.Add(string.Format("SoftWareCompany={0}", CompanyName));

                    //创建连接字符串
                    string configstr = string.Empty;
                    // Pairs are joined as key=value with &, e.g.
                    // "SoftWarePID=1234&SoftWareName=...". Values are not escaped.
                    configstr = String.Join("&", ParaList.ToArray());
                    //创建参数字节数组
                    Byte[] myByteArray = System.Text.Encoding.Default.GetBytes(configstr);
                    //创建Base64字符串
                    configstr = Convert.ToBase64String(myByteArray);

                    ProcessStartInfo start = new ProcessStartInfo();
                    // Base64 output has no spaces, so the whole encoded string reaches the updater
                    // as a single argument.
                    start.UseShellExecute = true;
                    start.FileName = file;
                    start.Arguments = configstr;
                    // The updater is not awaited; it is only given this process's id, and this
                    // application keeps running.
                    Process.Start(start);
                }
                else
                {
                    MessageBox.Show(ZigBeeDemo.Properties.Resources.Updater_Missing);
                }
            }
            catch (Exception e)
            {
                // On any error the updater is not started; the error is logged and shown with its
                // stack trace.
                ErrorLog.Exception(e);
                MessageBox.Show(e.Message + "\r\n" + e.StackTrace);
            }
        }
    }
}
