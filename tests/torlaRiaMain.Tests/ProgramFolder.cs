using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace torlaRiaMain.Tests
{
    /// <summary>
    /// Runs a test's body in a process started from the test output folder. 006 finds its files (Profile.ini,
    /// Config, en-US\Templates) through Application.StartupPath, which Mono takes from the process's first
    /// argument: under dotnet test that is the test host's folder, in this process it is the program's folder,
    /// as when torlaRiaApp.exe runs.
    /// </summary>
    public static class ProgramFolder
    {
        /// <summary>Runs the static method of type in the program's folder; fails with what it threw.</summary>
        public static void Run(Type type, string method)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(Assembly.GetExecutingAssembly().Location));
            ProcessStartInfo start = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName,
                "\"" + exe + "\" \"" + type.AssemblyQualifiedName + "\" " + method)
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                WorkingDirectory = Path.GetDirectoryName(exe),
            };
            using (Process process = Process.Start(start))
            {
                // A child still running after five minutes waits on something that will not come: it is ended, and fails.
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                if (!process.WaitForExit(300000))
                    process.Kill();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, error.Result);
            }
        }

        [STAThread]
        public static int Main(string[] args)
        {
            try
            {
                Type.GetType(args[0], true).GetMethod(args[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
                // A console's worker thread may still wait on its closed window (Invoke); the run ends here, passed or
                // failed, as the program's Exit ends its own process.
                Environment.Exit(0);
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                Environment.Exit(1);
                return 1;
            }
        }
    }
}
