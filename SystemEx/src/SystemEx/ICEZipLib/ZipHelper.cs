using ICSharpCode.SharpZipLib.Zip;

namespace SystemEx.ICEZipLib
{
    /// <summary>
    /// Zips and unzips whole folders through SharpZipLib. An empty password means none; a
    /// password protects the entries with the classic zip encryption.
    /// </summary>
    public class ZipHelper
    {
        /// <summary>
        /// Unpacks every entry of zipFile into dirPath, overwriting files that are already there.
        /// </summary>
        public bool Extract(string zipFile, string password, string dirPath)
        {
            FastZip fastZip = new FastZip();
            fastZip.Password = string.IsNullOrEmpty(password) ? null : password;
            fastZip.ExtractZip(zipFile, dirPath, FastZip.Overwrite.Always, null, null, null, true);
            return true;
        }

        /// <summary>
        /// Packs the files and subfolders of dirPath into zipFile.
        /// </summary>
        public bool Compress(string zipFile, string password, string dirPath)
        {
            FastZip fastZip = new FastZip();
            fastZip.Password = string.IsNullOrEmpty(password) ? null : password;
            fastZip.CreateZip(zipFile, dirPath, true, null);
            return true;
        }
    }
}
