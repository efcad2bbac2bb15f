/*
 * End-to-end tests of the UpdaterMain form. Each test builds an app folder holding Land.exe and
 * Keep.txt, publishes a zipped "ini" and an update package on a local UpdateServer, and opens the
 * form with the encoded argument. It clicks the private handlers by reflection and pumps messages
 * while the threads work. Results are read from private fields (label2, button visibility, the
 * check thread, the background worker) and from files. Test parallelization is turned off for the
 * assembly, so xUnit runs the tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LiveUpdater.Tests
{
    /// <summary>
    /// The updater's jobs through UpdaterMain's own handlers, against a local update server. The
    /// updater keeps its downloads in MyDocuments\{Company}\{Name}\Update: each test uses a name of
    /// its own and removes that folder.
    /// </summary>
    public class UpdaterJobsTests : IDisposable
    {
        const string Company = "Telveria";
        /// <summary>
        /// Eight hex characters make the product name unique, e.g. "Land 1a2b3c4d", and so also its
        /// MyDocuments folder.
        /// </summary>
        readonly string id = Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly string root = Path.Combine(Path.GetTempPath(), "lu" + Guid.NewGuid().ToString("N"));
        readonly string server;
        readonly string app;
        /// <summary>
        /// Every started process is kept here so Dispose can kill any still running, e.g. a sleeper
        /// whose install failed.
        /// </summary>
        readonly List<Process> children = new List<Process>();
        UpdaterMain opened;

        public UpdaterJobsTests()
        {
            server = Path.Combine(root, "server");
            app = Path.Combine(root, "app");
            Directory.CreateDirectory(server);
            Directory.CreateDirectory(app);
            File.WriteAllText(Path.Combine(app, "Land.exe"), "old");
            File.WriteAllText(Path.Combine(app, "Keep.txt"), "keep");
        }

        public void Dispose()
        {
            // The last opened form is disposed before its folders are deleted.
            if (opened != null)
                opened.Dispose();
            foreach (Process child in children)
            {
                if (!child.HasExited)
                    child.Kill();
                child.Dispose();
            }
            Directory.Delete(root, true);
            // Home lives under the user's documents folder, outside root, so it needs a delete of
            // its own.
            if (Directory.Exists(Home))
                Directory.Delete(Home, true);
            string company = Path.GetDirectoryName(Home);
            // The company folder goes only when empty, so other products' folders under it are
            // kept.
            if (Directory.Exists(company) && Directory.GetFileSystemEntries(company).Length == 0)
                Directory.Delete(company);
        }

        /// <summary>About 100 kB that do not shrink much in a zip, so the download takes several blocks.</summary>
        static readonly string Units = string.Concat(Enumerable.Range(0, 3000).Select(i => Guid.NewGuid().ToString("N")));

        string Name { get { return "Land " + id; } }

        string Home { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Company, Name); } }

        string Local { get { return Path.Combine(Home, "Update"); } }

        Process Sleeper()
        {
            // The sleeper plays the running program: its pid goes into the argument so that
            // install can end it.
            Process sleep = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false });
            children.Add(sleep);
            return sleep;
        }

        /// <summary>The server's "ini" (a zip holding ProductInfo.ini) and its update package.</summary>
        void Publish(string version)
        {
            // The "ini" is a zip of ProductInfo.ini and UpdateLogs.txt; the package holds the new
            // Land.exe and Data/Units.txt.
            Updater.Zip(Path.Combine(server, "Land.ini"), "ProductInfo.ini", Updater.ProductInfo(Name, version), "UpdateLogs.txt", "log");
            Updater.Zip(Path.Combine(server, "Land.zip"), "Land.exe", "new " + version, "Data/Units.txt", Units);
        }

        UpdaterMain Open(UpdateServer web, int pid, string version)
        {
            // Without a server, the URL points at a port FreePort just found unused, so the check
            // cannot connect.
            string zipUrl = web == null ? "http://127.0.0.1:" + UpdateServer.FreePort() + "/Land.zip" : web.Url("Land.zip");
            string iniUrl = zipUrl.Replace("Land.zip", "Land.ini");
            // Kept in opened so Dispose closes the form even when an assertion fails.
            opened = Updater.Open(Updater.Argument(pid, Path.Combine(app, "Land.exe"), Name, version, zipUrl, iniUrl, app, Company));
            return opened;
        }

        /// <summary>Online: Next, then the version check on its thread.</summary>
        void CheckOnline(UpdaterMain form)
        {
            Updater.Click(form, "btnLineCheck_Click");
            // Join returns false if the check thread is still running after 20 s; DoEvents then
            // runs any UI updates queued by the thread.
            Assert.True(Updater.Get<Thread>(form, "versionCheckThread").Join(20000));
            Application.DoEvents();
        }

        [Theory]
        [InlineData("1.2.0.0", "UPDATE_FIND_NEW_VERSION", true)]
        [InlineData("1.1.0.0", "UPDATE_IS_LASTEST_VERSION_NO_NEED_UPDATE", true)]
        [InlineData("1.2.0.0", "UPDATE_FAILED_CONNECT_SERVER_TRY_AGAIN", false)]
        public void Server_check_offers_only_a_newer_version(string serverVersion, string message, bool reachable)
        {
            Publish(serverVersion);
            using (UpdateServer web = new UpdateServer(server))
            {
                // The unreachable case passes null, so the form is pointed at a port with no
                // server.
                UpdaterMain form = Open(reachable ? web : null, 0, "1.1.0.0");

                CheckOnline(form);

                Assert.Equal(Updater.Message(message), Updater.Get<Label>(form, "label2").Text);
                // Install is offered only for a newer version, and Retry only when the server
                // could not be reached.
                Assert.Equal(message == "UPDATE_FIND_NEW_VERSION", Updater.Get<Button>(form, "btnOK").Visible);
                Assert.Equal(!reachable, Updater.Get<Button>(form, "btnRetry").Visible);
            }
        }

        [Fact]
        public void Download_reports_progress_and_keeps_the_package()
        {
            Publish("1.2.0.0");
            using (UpdateServer web = new UpdateServer(server))
            {
                UpdaterMain form = Open(web, 0, "1.1.0.0");
                CheckOnline(form);
                List<double> progress = new List<double>();
                // The worker reports its percentage as a double in UserState, which is recorded
                // for each report.
                Updater.Get<BackgroundWorker>(form, "backgroundWorker1").ProgressChanged += (s, e) => progress.Add((double)e.UserState);

                Updater.Click(form, "btnOK_Click");
                // Pump allows up to 20 s for the download to show the Setup button.
                Assert.True(Updater.Pump(() => Updater.Get<Button>(form, "btnSetup").Visible));

                Assert.Equal(Updater.Message("UPDATE_DOWNLOAD_COMPLETE_SETUP_RIGHT_NOW"), Updater.Get<Label>(form, "label2").Text);
                Assert.True(progress.Count > 1);
                // The list equals its sorted copy, so progress never went down; the last value
                // must be exactly 100.
                Assert.Equal(progress, progress.OrderBy(p => p));
                Assert.Equal(100.0, progress[progress.Count - 1]);
                Assert.Equal(File.ReadAllBytes(Path.Combine(server, "Land.zip")), File.ReadAllBytes(Path.Combine(Local, "Land.zip")));
                // The local copy is byte-equal to the server's, and no Land.zip.tmp is left beside
                // it.
                Assert.False(File.Exists(Path.Combine(Local, "Land.zip.tmp")));
            }
        }

        /// <summary>Started with UPDATEWITHOUTCHECK on a machine where no check ran: the download folder does not exist yet.</summary>
        [Fact]
        public void Update_without_check_downloads_into_a_new_folder()
        {
            Publish("1.2.0.0");
            using (UpdateServer web = new UpdateServer(server))
            {
                // Passing true starts the download without any click, into a Local folder that
                // does not exist yet for this fresh name.
                opened = Updater.Open(Updater.Argument(0, Path.Combine(app, "Land.exe"), Name, "1.1.0.0", web.Url("Land.zip"), web.Url("Land.ini"), app, Company), true);

                // Waiting for either button ends the wait at once on failure; the label assertion
                // then shows which case was hit.
                Assert.True(Updater.Pump(() => Updater.Get<Button>(opened, "btnSetup").Visible || Updater.Get<Button>(opened, "btnRetry").Visible));

                Assert.Equal(Updater.Message("UPDATE_DOWNLOAD_COMPLETE_SETUP_RIGHT_NOW"), Updater.Get<Label>(opened, "label2").Text);
                Assert.Equal(File.ReadAllBytes(Path.Combine(server, "Land.zip")), File.ReadAllBytes(Path.Combine(Local, "Land.zip")));
            }
        }

        [Fact]
        public void Download_of_a_missing_package_offers_retry()
        {
            Publish("1.2.0.0");
            File.Delete(Path.Combine(server, "Land.zip"));
            using (UpdateServer web = new UpdateServer(server))
            {
                UpdaterMain form = Open(web, 0, "1.1.0.0");
                CheckOnline(form);

                Updater.Click(form, "btnOK_Click");
                Assert.True(Updater.Pump(() => Updater.Get<Button>(form, "btnRetry").Visible));

                Assert.Equal(Updater.Message("UPDATE_NETWORK_ERROR_DURING_DOWNLOAD"), Updater.Get<Label>(form, "label2").Text);
                Assert.False(Updater.Get<Button>(form, "btnSetup").Visible);
            }
        }

        /// <summary>
        /// Install and offline install end with RestartSetting, which asks WMI (the System.Management stand-in of
        /// stubs/) for the console user: the form offers the restart, or asks for a manual one.
        /// </summary>
        void Install(UpdaterMain form, string handler)
        {
            Updater.Click(form, handler);
            // Both messages count, since which one appears depends on the console user the form
            // finds.
            Assert.Contains(Updater.Get<Label>(form, "label2").Text, new[] { Updater.Message("UPDATE_UPDATE_SUCCESSFULLY_RESTART_SOFTWARE"), Updater.Message("UPDATE_UPDATE_SUCCESSFULLY_RESTART_SOFTWARE_MANUAL") });
        }

        void AssertInstalled(Process sleep, string version)
        {
            // The sleeper must end within 5 s, because install ends the program by its pid.
            Assert.True(sleep.WaitForExit(5000));
            Assert.Equal("new " + version, File.ReadAllText(Path.Combine(app, "Land.exe")));
            Assert.Equal(Units, File.ReadAllText(Path.Combine(app, "Data", "Units.txt")));
            // Keep.txt is not in the package, so its survival shows the package is copied over the
            // folder rather than replacing it.
            Assert.Equal("keep", File.ReadAllText(Path.Combine(app, "Keep.txt")));
            // This is the same Report.txt that the UpgradeInstaller commit writes into app/update.
            Assert.Contains("Upgrade success.", File.ReadAllText(Path.Combine(app, "update", "Report.txt")));
        }

        [Fact]
        public void Install_ends_the_program_covers_its_folder_and_cleans_up()
        {
            Publish("1.2.0.0");
            Process sleep = Sleeper();
            using (UpdateServer web = new UpdateServer(server))
            {
                UpdaterMain form = Open(web, sleep.Id, "1.1.0.0");
                CheckOnline(form);
                Updater.Click(form, "btnOK_Click");
                Assert.True(Updater.Pump(() => Updater.Get<Button>(form, "btnSetup").Visible));

                Install(form, "btnSetup_Click");

                AssertInstalled(sleep, "1.2.0.0");
                // After install, the extracted Land folder and the ini's files are gone from
                // Local.
                Assert.False(Directory.Exists(Path.Combine(Local, "Land")));
                Assert.False(File.Exists(Path.Combine(Local, "Land.ini")));
                Assert.False(File.Exists(Path.Combine(Local, "ProductInfo.ini")));
                Assert.False(File.Exists(Path.Combine(Local, "UpdateLogs.txt")));
            }
        }

        /// <summary>Offline: Next with Offline chosen, the zip chosen, then Install.</summary>
        UpdaterMain OpenOffline(string zipFile, int pid)
        {
            UpdaterMain form = Open(null, pid, "1.1.0.0");
            // Offline is chosen before Next, so Next leads to the offline page.
            Updater.Get<RadioButton>(form, "rbnOffline").Checked = true;
            Updater.Click(form, "btnLineCheck_Click");
            Updater.ClickAndChoose(form, "btnScanFiles_Click", zipFile);
            // The text box must show the file chosen in the dialog.
            Assert.Equal(zipFile, Updater.Get<TextBox>(form, "textBox1").Text);
            return form;
        }

        [Fact]
        public void Offline_update_refuses_another_product_or_an_older_version_and_installs_a_newer_one()
        {
            Directory.CreateDirectory(Path.Combine(root, "offline"));
            string other = Path.Combine(root, "offline", "Other.zip");
            // Another product name is refused even at the higher version 9.0.0.0.
            Updater.Zip(other, "ProductInfo.ini", Updater.ProductInfo("Other", "9.0.0.0"), "Land.exe", "other");
            Process sleep = Sleeper();

            UpdaterMain form = OpenOffline(other, sleep.Id);
            Updater.Click(form, "btnOfflineSetup_Click");

            Assert.Equal(Updater.Message("UPDATE_OFFLINE_UPDATE_FILES_NOT_MATCH_SOFTWARE"), Updater.Get<Label>(form, "label2").Text);
            Assert.Equal("old", File.ReadAllText(Path.Combine(app, "Land.exe")));
            // The sleeper is still running, so the refused update did not end the program.
            Assert.False(sleep.HasExited);
            Assert.False(Directory.Exists(Path.Combine(root, "offline", "Other")));
            // Each form is disposed before the next OpenOffline, which then replaces opened.
            form.Dispose();

            string older = Path.Combine(root, "offline", "Older.zip");
            Updater.Zip(older, "ProductInfo.ini", Updater.ProductInfo(Name, "1.0.0.0"), "Land.exe", "older");
            form = OpenOffline(older, sleep.Id);
            Updater.Click(form, "btnOfflineSetup_Click");

            Assert.Equal(Updater.Message("UPDATE_CURRENT_SOFTWARE_VERSION_HIGHER_THAN_OFFLINE_UPDATE_PACKAGE"), Updater.Get<Label>(form, "label2").Text);
            Assert.Equal("old", File.ReadAllText(Path.Combine(app, "Land.exe")));
            Assert.False(sleep.HasExited);
            form.Dispose();

            // The name is compared with '/' read as ' '.
            string land = Path.Combine(root, "offline", "Land.zip");
            Updater.Zip(land, "ProductInfo.ini", Updater.ProductInfo("Land/" + id, "1.3.0.0"), "Land.exe", "new 1.3.0.0", "Data/Units.txt", Units);
            form = OpenOffline(land, sleep.Id);

            Install(form, "btnOfflineSetup_Click");

            AssertInstalled(sleep, "1.3.0.0");
            // No extraction folder is left beside the offline zip.
            Assert.False(Directory.Exists(Path.Combine(root, "offline", "Land")));
        }

        [Fact]
        public void Restart_starts_the_program_and_ends_the_updater()
        {
            string marker = Path.Combine(root, "restarted");
            string program = Path.Combine(app, "Land.sh");
            // The script stands for the program: when started, it writes the marker file.
            File.WriteAllText(program, "#!/bin/sh\necho restarted > '" + marker + "'\n");
            // The executable bit lets the updater start the script directly.
            using (Process chmod = Process.Start(new ProcessStartInfo("chmod", "+x '" + program + "'") { UseShellExecute = false }))
                chmod.WaitForExit();
            // Port 1 URLs are never fetched here; only Restart is exercised.
            string argument = Updater.Argument(0, program, Name, "1.1.0.0", "http://127.0.0.1:1/Land.zip", "http://127.0.0.1:1/Land.ini", app, Company);

            // The test assembly runs as an exe whose Main is RestartDriver's, in a process of its
            // own, since Restart ends that process; stderr is kept for the failure message.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LiveUpdater.Tests.exe") + "\" " + argument) { UseShellExecute = false, RedirectStandardError = true };
            Process updater = Process.Start(start);
            children.Add(updater);

            Assert.True(updater.WaitForExit(30000));
            // Ended by its own Kill, not by returning from Main.
            Assert.True(updater.ExitCode != 0, updater.StandardError.ReadToEnd());
            // The script may start after the updater has ended, so Pump waits up to 20 s for the
            // marker.
            Assert.True(Updater.Pump(() => File.Exists(marker)));
        }
    }
}
