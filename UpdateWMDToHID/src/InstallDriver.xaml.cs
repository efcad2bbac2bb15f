/*
 * Dialog that finds a particular USB device through WMI. When Windows reports that device in a
 * state other than OK, the dialog drives the devcon command-line tool to locate it, check for an
 * installed driver and install the bundled INF package. Each devcon step is run by typing a
 * command line into a hidden cmd.exe, and the next step is chosen by searching the captured output
 * for fixed English phrases. Progress text comes from application resources and is appended to
 * txtMessage, with DoEvents calls so the text repaints while the UI thread is blocked. If
 * installation still fails on an NT 6.x system, the user is offered a bundled PDF of manual steps.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Management;
using System.Diagnostics;

namespace UpdateWMDToHID
{
    /// <summary>
    /// InstallDriver.xaml 的交互逻辑
    /// </summary>
    public partial class InstallDriver : Window
    {
        public InstallDriver()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closing the dialog always reports true to the caller through DialogResult.
        /// </summary>
        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            // Clears the previous run's messages before detection starts.
            txtMessage.Text = string.Empty;
            ReDectectInstall();
        }

        /// <summary>
        /// Runs synchronously on the UI thread. It enumerates every Plug and Play entity through
        /// WMI and runs the install sequence for each entry whose DeviceID contains the target ID
        /// and whose Status is non-empty and not OK. The not-found message is appended whenever no
        /// entry triggered an install, which includes the case where the device is present and
        /// already OK.
        /// </summary>
        private void ReDectectInstall()
        {
            bool installDriver = false;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity");     //检索计算机
            ManagementObjectCollection collection = searcher.Get();                                                 //获取集合串
            foreach (ManagementObject p in collection)
            {
                if (p.Properties["DeviceID"] != null)
                {
                    string deviceID = p.Properties["DeviceID"].Value.ToString();
                    // Contains, rather than equality, matches any instance ID that includes this
                    // prefix, whatever revision or serial follows it.
                    if (deviceID.Contains(@"USB\VID_FFFF&PID_0037"))
                    {
                        string status = p.Properties["Status"].Value == null ? "" : p.Properties["Status"].Value.ToString();
                        if (!string.IsNullOrEmpty(status))
                        {
                            if (status != "OK")
                            {
                                // If several matching entries are not OK, the install sequence
                                // runs once for each of them.
                                InstallDriverMethod();
                                installDriver = true;
                            }
                        }
                    }
                }
            }

            if (!installDriver)
            {
                txtMessage.Text += Application.Current.FindResource("Install_Message_WMD_NotFound").ToString();


            }
        }

        /// <summary>
        /// devcon workflow: hwids checks whether the hardware ID is known, rescan and a retry
        /// follow if it is not, driverfiles checks for a bound driver, and update with the INF runs
        /// if none is found, followed by a final driverfiles recheck. The paths and the ID are
        /// wrapped in quotes because the install folder may contain spaces and the ID contains an
        /// ampersand, which cmd.exe would otherwise treat as a command separator.
        /// </summary>
        private void InstallDriverMethod()
        {
            string devconPath = "\"" + GetDevconPath() + "\"";
            string driverPath = "\"" + GetDriverFilePath() + "\"";
            string hardwareID = "\"" + GetDeviceHardwareID() + "\"";

            string order = "hwids";
            string command = devconPath + " " + order + " " + hardwareID;

            txtMessage.Text = Application.Current.FindResource("Install_Message_Searching").ToString();
            // DoEvents pumps pending messages so the text just set is drawn before the blocking
            // devcon call.
            System.Windows.Forms.Application.DoEvents();

            //check device
            string result = ExecuteCommand(command);
            // If the device is not found, devcon rescans and the hwids query is repeated, and only
            // a second not-found ends the routine. If the rescan output lacks its completion
            // phrase, execution still continues to the driver check.
            if (result.Contains("No matching devices found."))
            {
                order = "rescan";
                string rescanCommand = devconPath + " " + order + " " + hardwareID;
                txtMessage.Text += Application.Current.FindResource("Install_Message_Device_NotFound").ToString() + Application.Current.FindResource("Install_Message_ReSearching").ToString();
                System.Windows.Forms.Application.DoEvents();
                result = ExecuteCommand(rescanCommand);
                if (result.Contains("Scanning completed."))
                {
                    txtMessage.Text += Application.Current.FindResource("Install_Message_Searching_Complete").ToString();
                    System.Windows.Forms.Application.DoEvents();

                    result = ExecuteCommand(command);
                    if (result.Contains("No matching devices found."))
                    {
                        txtMessage.Text += Application.Current.FindResource("Install_Message_WMD_NotFound").ToString();
                        System.Windows.Forms.Application.DoEvents();
                        return; 
                    }
                }
            }
            else if (result.Contains("matching device(s) found"))
            {
                txtMessage.Text += Application.Current.FindResource("Install_Message_Device_Found").ToString();
                System.Windows.Forms.Application.DoEvents();
            }
            else
            {
                txtMessage.Text += Application.Current.FindResource("Install_Message_DeviceDriver_NotFound").ToString();
                System.Windows.Forms.Application.DoEvents();
                return;
            }

            //check driver
            order = "driverfiles";
            string driverFilesCommand = devconPath + " " + order + " " + hardwareID;

            txtMessage.Text += Application.Current.FindResource("Install_Message_DeviceDriver_Searching").ToString();
            System.Windows.Forms.Application.DoEvents();
            result = ExecuteCommand(driverFilesCommand);
            // Output containing this phrase is taken to mean a driver is already installed, so no
            // update is attempted.
            if (result.Contains("Driver installed from"))
            {
                txtMessage.Text += Application.Current.FindResource("Install_Message_DeviceDriver_InstalledAlready").ToString();
                System.Windows.Forms.Application.DoEvents();
            }
            else//install
            {
                txtMessage.Text += Application.Current.FindResource("Install_Message_Device_NotFound").ToString();
                System.Windows.Forms.Application.DoEvents();
                // -r lets devcon restart the system if the update requires it. The INF path is
                // placed before the hardware ID, the order devcon update takes.
                order = "-r update";
                string updateCommand = devconPath + " " + order + " " + driverPath + " " + hardwareID;
                txtMessage.Text += Application.Current.FindResource("Install_Message_DeviceDriver_Installing").ToString();
                System.Windows.Forms.Application.DoEvents();
                result = ExecuteCommand(updateCommand);
                if (result.Contains("Drivers updated successfully."))
                {
                    txtMessage.Text += Application.Current.FindResource("Install_Message_DeviceDriver_InstalledSuccessfully").ToString();
                    System.Windows.Forms.Application.DoEvents();
                }
                else
                {
                    // When the update output lacks the success phrase, driverfiles is run again,
                    // because the driver may have been bound anyway. Failure is reported only if
                    // that recheck also finds no driver.
                    order = "driverfiles";
                    string recheckCommand = devconPath + " " + order + " " + hardwareID;
                    result = ExecuteCommand(recheckCommand);
                    if (result.Contains("Driver installed from"))
                    {
                        txtMessage.Text += Application.Current.FindResource("Install_Message_DeviceDriver_InstalledSuccessfully").ToString();
                        System.Windows.Forms.Application.DoEvents();
                    }
                    else
                    {
                        txtMessage.Text += Application.Current.FindResource("Install_Message_DeviceDriver_InstalledFailed").ToString();
                        System.Windows.Forms.Application.DoEvents();

                        // The offer of manual instructions is limited to platform Win32NT with
                        // major version 6. Other versions get only the failure message.
                        System.OperatingSystem os = System.Environment.OSVersion; //系统版本
                        System.PlatformID pid = os.Platform;
                        int MajorVersion = os.Version.Major;
                        int MinorVersion = os.Version.Minor;
                        if (pid == PlatformID.Win32NT && MajorVersion == 6)
                        {
                            //提示启动操作说明
                            if (MessageBox.Show(Application.Current.FindResource("Install_Message_DeviceDriver_ManualInfo").ToString(), Application.Current.FindResource("Install_Message_Info").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                            {
                                string fileName = "Instruction for installing WMD Driver.pdf";
                                // Opens the PDF from the bundled WMDDriver folder through the
                                // shell, which uses the file's associated application.
                                Process.Start(string.Format("{0}\\WMDDriver\\{1}", AppDomain.CurrentDomain.BaseDirectory, fileName));
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Starts a hidden cmd.exe with redirected input and output, types the command followed by
        /// exit, waits for the shell to end, and returns everything it printed, including cmd's own
        /// banner and prompt echoes. Standard error is not captured, so error text never reaches
        /// the phrase checks.
        /// </summary>
        string ExecuteCommand(string command)
        {
            Process process = new Process();
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;

            process.Start();
            process.StandardInput.WriteLine(command);
            process.StandardInput.WriteLine("exit");
            process.WaitForExit();
            string result = process.StandardOutput.ReadToEnd();
            process.Close();
            return result;
        }

        string GetDriverFilePath()
        {
            // Points to the INF file inside the WMDDriver folder under the application's base
            // directory.
            return AppDomain.CurrentDomain.BaseDirectory + "/WMDDriver/WMDDriver.inf";
        }

        string GetDevconPath()
        {
            // Picks the devcon build that matches the OS bitness, not the process bitness, so a
            // 32-bit process on 64-bit Windows still runs the x64 tool. The path has no extension,
            // and cmd.exe resolves it by trying executable extensions.
            bool is64BitOperatingSystem = System.Environment.Is64BitOperatingSystem;
            string devcon = is64BitOperatingSystem ? "/WMDDriver/x64/devconX64" : "/WMDDriver/x86/devcon32";
            return string.Format("{0}{1}", AppDomain.CurrentDomain.BaseDirectory, devcon);
        }

        string GetDeviceHardwareID()
        {
            // Full hardware ID, including the revision, that every devcon command targets. It is
            // narrower than the substring used in the WMI search.
            return @"USB\VID_FFFF&PID_0037&REV_0000";
        }
    }
}
