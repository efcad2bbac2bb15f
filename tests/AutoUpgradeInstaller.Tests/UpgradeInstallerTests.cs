/*
 * Tests for UpgradeInstaller's commit step. Commit builds an installer whose InstallContext
 * carries the SOURCEDIR and TARGETDIR pairs as custom action data, then runs its OnCommitting.
 * Each test lays out a src/update tree and an app folder inside its own temp root. It then checks
 * the copied contents and the Report.txt that the installer leaves behind.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using Xunit;

namespace AutoUpgradeInstaller.Tests
{
    /// <summary>
    /// Drives UpgradeInstaller the way Mono's installutil does: it calls the protected OnCommitting by reflection
    /// (Mono's Installer.Commit does not). The context carries the custom action data an MSI host passes.
    /// </summary>
    public class UpgradeInstallerTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form gives each test instance its own folder, and xUnit makes a new
        /// instance for every test, so no two tests share files.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "up" + Guid.NewGuid().ToString("N"));

        public UpgradeInstallerTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            // The recursive delete also removes the report and the update folder that the
            // installer created under the target.
            Directory.Delete(root, true);
        }

        static void Commit(params string[] customActionData)
        {
            var installer = new UpgradeInstaller();
            // The first InstallContext argument is the log file path; with null no log file is
            // written, and each "KEY=value" string becomes a parameter.
            installer.Context = new InstallContext(null, customActionData);
            try
            {
                // OnCommitting takes the saved-state dictionary; an empty Hashtable is enough for
                // these tests.
                typeof(UpgradeInstaller).GetMethod("OnCommitting", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(installer, new object[] { new Hashtable() });
            }
            catch (TargetInvocationException e)
            {
                // Rethrowing the inner exception lets Assert.Throws see the installer's own
                // exception type rather than the reflection wrapper.
                throw e.InnerException;
            }
        }

        [Fact]
        public void Commit_copies_the_update_folder_over_the_target_and_writes_the_report()
        {
            string source = Path.Combine(root, "src"), target = Path.Combine(root, "app");
            // Files sit under src/update but are expected at the target root, so the update level
            // is dropped: src/update/Config/Lang.ini lands at app/Config/Lang.ini.
            Directory.CreateDirectory(Path.Combine(source, "update", "Config"));
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(source, "update", "Land.exe"), "new");
            File.WriteAllText(Path.Combine(source, "update", "Config", "Lang.ini"), "lang");
            File.WriteAllText(Path.Combine(target, "Land.exe"), "old");
            // With the old file read-only, the "new" assertion shows that the copy still replaces
            // it.
            File.SetAttributes(Path.Combine(target, "Land.exe"), FileAttributes.ReadOnly);

            Commit("SOURCEDIR=" + source, "TARGETDIR=" + target);

            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "Land.exe")));
            Assert.Equal("lang", File.ReadAllText(Path.Combine(target, "Config", "Lang.ini")));
            // The report goes into an update folder under the target, not under the source.
            string report = File.ReadAllText(Path.Combine(target, "update", "Report.txt"));
            Assert.Contains("Upgrade Start", report);
            // Each report line is the file name, two tabs, then the result.
            Assert.Contains("Land.exe\t\tUpgrade success.", report);
            Assert.Contains("Upgrade End", report);
        }

        [Fact]
        public void Commit_copies_the_other_files_when_a_target_file_is_in_use()
        {
            string source = Path.Combine(root, "src"), target = Path.Combine(root, "app");
            Directory.CreateDirectory(Path.Combine(source, "update", "Bin"));
            Directory.CreateDirectory(Path.Combine(target, "Bin"));
            File.WriteAllText(Path.Combine(source, "update", "Bin", "Land.dll"), "new");
            File.WriteAllText(Path.Combine(source, "update", "Land.exe"), "new");
            File.WriteAllText(Path.Combine(target, "Bin", "Land.dll"), "old");

            // The FileShare.None handle stays open for the whole commit, so Land.dll cannot be
            // replaced; the other file must still be copied and the locked one reported as failed.
            using (new FileStream(Path.Combine(target, "Bin", "Land.dll"), FileMode.Open, FileAccess.Read, FileShare.None))
                Commit("SOURCEDIR=" + source, "TARGETDIR=" + target);

            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "Land.exe")));
            string report = File.ReadAllText(Path.Combine(target, "update", "Report.txt"));
            Assert.Contains("Land.dll\t\tUpgrade fail.", report);
            Assert.Contains("Land.exe\t\tUpgrade success.", report);
        }

        [Fact]
        public void Missing_source_folder_copies_nothing()
        {
            string target = Path.Combine(root, "app");
            Directory.CreateDirectory(target);

            Commit("SOURCEDIR=" + Path.Combine(root, "none"), "TARGETDIR=" + target);

            // A missing source leaves no update folder in the target, so no report is written
            // either.
            Assert.False(Directory.Exists(Path.Combine(target, "update")));
        }

        [Fact]
        public void Missing_SOURCEDIR_key_fails()
        {
            // Without a SOURCEDIR pair, the commit ends in a NullReferenceException.
            Assert.Throws<NullReferenceException>(() => Commit("TARGETDIR=" + root));
        }
    }
}
