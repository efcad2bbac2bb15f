/*
 * Entry point of the updater. It decodes a Base64 argument into key/value settings, passes them to
 * Constant.SetConstant, then opens UpdaterMain unless another copy of the same executable is
 * already running. If a copy is running, that copy's window is restored and brought to the front
 * instead. One argument opens UpdaterMain(false); two arguments, with the second equal to
 * UPDATEWITHOUTCHECK in any letter case, open UpdaterMain(true); any other argument count does
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;


namespace LiveUpdater
{
    static class Updater
    {
        #region SingleInstance

        /// <summary>
        /// Win32 calls used to restore and raise the main window of an instance that is already
        /// running.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// Value 1 is the ShowWindow command that shows the window and restores it to its normal
        /// size and position.
        /// </summary>
        private const int WS_SHOWNORMAL = 1;
        #endregion


        [STAThread]
        static void Main(string[] args)
        {
            #region STAThread
            if (args.Length == 1)
            {
                if (args.Length == 1)
                {

                    string strbaset = args[0];
                    // Invalid Base64 throws FormatException, which is not caught here, and the
                    // decoded bytes are read with the system default encoding.
                    byte[] btemp = Convert.FromBase64String(strbaset);
                    strbaset = Encoding.Default.GetString(btemp);

                    string[] sArray = strbaset.Split(new char[2] { '&', '=' });
                    Dictionary<string, string> argdic = new Dictionary<string, string>();
                    // Splitting on both separators gives alternating keys and values, so "a=1&b=2"
                    // becomes {a:1, b:2}. A trailing unpaired item is dropped, and a repeated key
                    // makes Add throw.
                    for (int i = 0; i + 1 < sArray.Length; i = i + 2)
                    {
                        argdic.Add(sArray[i], sArray[i + 1]);
                    }
                    Constant.SetConstant(argdic);
                }

                Process instance = RunningInstance();
                if (instance == null)
                {
                    // Application.Run blocks until the UpdaterMain form closes.
                    System.Windows.Forms.Application.Run(new UpdaterMain(false));
                }
                else
                {
                    HandleRunningInstance(instance);
                }
            }
            #endregion


            #region BackWithoutCheck
            if (args.Length == 2)
            {
                if (args[1].ToUpper().Equals("UPDATEWITHOUTCHECK"))
                {
                    string strbaset = args[0];
                    byte[] btemp = Convert.FromBase64String(strbaset);
                    strbaset = Encoding.Default.GetString(btemp);

                    string[] sArray = strbaset.Split(new char[2] { '&', '=' });
                    Dictionary<string, string> argdic = new Dictionary<string, string>();
                    for (int i = 0; i + 1 < sArray.Length; i = i + 2)
                    {
                        argdic.Add(sArray[i], sArray[i + 1]);
                    }
                    
                    Constant.SetConstant(argdic);

                    Process instance = RunningInstance();
                    if (instance == null)
                    {
                        System.Windows.Forms.Application.Run(new UpdaterMain(true));
                    }
                    else
                    {
                        HandleRunningInstance(instance);
                    }
                }
            }
            #endregion
        }

        #region SingleInstance
        public static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            foreach (Process process in processes)
            {
                if (process.Id != current.Id)
                {
                    // A process with the same name counts as a running instance only if its
                    // executable path matches this assembly's location, with forward slashes
                    // turned into backslashes for the comparison.
                    if (System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == process.MainModule.FileName)
                    {
                        return process;
                    }
                }
            }

            return null;
        }
        public static void HandleRunningInstance(Process instance)
        {
            ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }
        #endregion
        
    }
}
