/*
 * Tests for CommonUninstall.exe, run under mono as a child process. MSIEXEC_PRODUCTS points at a
 * products file holding one "{code}=folder" line, and STUB_LOG points at the log where msiexec
 * calls are recorded. Each test passes a product code, the install folder, the exe name, the menu
 * subfolder and the menu folder. It then checks the log and which shortcut folders remain.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace CommonUninstall.Tests
{
    /// <summary>
    /// Runs CommonUninstall.exe as the installer does, with the msiexec.exe stand-in of stubs/ (stubs/env.sh).
    /// Mono's CommonPrograms folder is empty, so a menu folder name "tmp\x" lands under /tmp/x.
    /// </summary>
    public class UninstallTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "cu" + Guid.NewGuid().ToString("N"));
        readonly string products;
        readonly string log;

        public UninstallTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "app"));
            File.WriteAllText(Path.Combine(root, "app", "Land.exe"), "");
            Directory.CreateDirectory(Path.Combine(root, "menu", "Land"));
            File.WriteAllText(Path.Combine(root, "menu", "Land", "Land.lnk"), "");
            products = Path.Combine(root, "products");
            log = Path.Combine(root, "stubs.log");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        int Run(string productLine, params string[] args)
        {
            // One product line per run; a code missing from this file makes that product count as
            // still installed.
            File.WriteAllText(products, productLine + "\n");
            // Each argument is wrapped by Quote, so a path with spaces reaches the program as one
            // argument.
            var psi = new ProcessStartInfo("mono", Quote(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommonUninstall.exe")) + " " + string.Join(" ", Array.ConvertAll(args, Quote)));
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["MSIEXEC_PRODUCTS"] = products;
            psi.EnvironmentVariables["STUB_LOG"] = log;
            using (var p = Process.Start(psi))
            {
                // If the process runs longer than 60 s it is still alive here, and reading
                // ExitCode then throws instead of returning.
                p.WaitForExit(60000);
                return p.ExitCode;
            }
        }

        static string Quote(string s) { return "\"" + s.Replace("\"", "\\\"") + "\""; }

        /// <summary>
        /// Root "/tmp/cuab12" gives "tmp\cuab12\menu": the leading '/' is trimmed and the
        /// separators are turned into backslashes.
        /// </summary>
        string MenuArg { get { return root.TrimStart('/').Replace('/', '\\') + "\\menu"; } }

        [Fact]
        public void Uninstalled_product_loses_its_shortcuts_and_empty_menu_folder()
        {
            Run("{P-1}=" + Path.Combine(root, "app"), "{P-1}", root + "/app/", "Land.exe", "Land", MenuArg);

            Assert.Contains("msiexec.exe /x {P-1}", File.ReadAllText(log));
            Assert.False(Directory.Exists(Path.Combine(root, "menu", "Land")));
            // Once Land is gone, the menu folder is empty and is removed as well.
            Assert.False(Directory.Exists(Path.Combine(root, "menu")));
        }

        [Fact]
        public void Product_still_installed_keeps_its_shortcuts()
        {
            // Only {OTHER} is listed, so {P-1} still counts as installed after msiexec /x is
            // called, and its shortcut must stay.
            Run("{OTHER}=" + Path.Combine(root, "nothing"), "\"{P-1}\"", root + "/app/", "Land.exe", "Land", MenuArg);

            Assert.Contains("msiexec.exe /x {P-1}", File.ReadAllText(log));
            Assert.True(File.Exists(Path.Combine(root, "menu", "Land", "Land.lnk")));
        }

        [Fact]
        public void Menu_folder_with_another_subfolder_stays()
        {
            Directory.CreateDirectory(Path.Combine(root, "menu", "Other"));

            Run("{P-1}=" + Path.Combine(root, "app"), "{P-1}", root + "/app/", "Land.exe", "Land", MenuArg);

            Assert.False(Directory.Exists(Path.Combine(root, "menu", "Land")));
            // Land is removed, but the menu folder stays because Other is still in it.
            Assert.True(Directory.Exists(Path.Combine(root, "menu", "Other")));
        }

        [Fact]
        public void No_arguments_returns_at_once()
        {
            // Exit code 0 and no log file mean that msiexec was never started.
            Assert.Equal(0, Run(""));
            Assert.False(File.Exists(log));
        }
    }
}
