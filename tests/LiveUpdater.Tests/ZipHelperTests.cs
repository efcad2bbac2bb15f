/*
 * Round-trips a log folder through ZipHelper with a password. A file is written into a temporary
 * tree and the Logs folder is compressed. Extracting with a different password must throw;
 * extracting with the original password must restore the file.
 */
using System;
using System.IO;
using SystemEx.ICEZipLib;
using Xunit;

namespace LiveUpdater.Tests
{
    /// <summary>
    /// The error-log export of 006 and 014 zips a folder with a password; only that password opens it.
    /// </summary>
    public class ZipHelperTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "zh" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        [Fact]
        public void Password_zip_opens_only_with_its_password()
        {
            Directory.CreateDirectory(Path.Combine(root, "Logs", "2024"));
            File.WriteAllText(Path.Combine(root, "Logs", "2024", "error.log"), "Version:1.2.3");
            string zip = Path.Combine(root, "ErrorLog.zip");
            ZipHelper helper = new ZipHelper();

            // Entries are stored relative to the Logs folder, so the file comes back as
            // out/2024/error.log with no Logs level.
            helper.Compress(zip, "123", Path.Combine(root, "Logs"));

            Assert.ThrowsAny<Exception>(() => helper.Extract(zip, "321", Path.Combine(root, "wrong")));
            Assert.True(helper.Extract(zip, "123", Path.Combine(root, "out")));
            Assert.Equal("Version:1.2.3", File.ReadAllText(Path.Combine(root, "out", "2024", "error.log")));
        }
    }
}
