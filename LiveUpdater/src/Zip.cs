/*
 * Unpacks a zip archive through ZipHelper.Extract, returning its result and turning any exception
 * into false. One overload takes the target folder, and the other derives it from the archive
 * path.
 */
using System;
using System.Windows.Forms;
using SystemEx.ICEZipLib;




namespace LiveUpdater
{
    public class Zip
    {
        public static bool Uncompress(string zipFile, string dirPath)
        {
            try
            {
                ZipHelper zipHelper = new ZipHelper();
                bool uncompress = zipHelper.Extract(zipFile, "", dirPath);
                
                return uncompress;
            }
            catch
            {
                return false;
            }
        }

        public static bool Uncompress(string zipFile)
        {
            try
            {

                // Strips the last extension, so C:\tmp\pkg.zip extracts into C:\tmp\pkg; a path
                // without a dot throws and returns false.
                string dirPath = zipFile.Substring(0, zipFile.LastIndexOf("."));
                ZipHelper zipHelper = new ZipHelper();
                bool uncompress = zipHelper.Extract(zipFile, "", dirPath);
                

                return uncompress;
            }
            catch
            {
                return false;
            }
        }

    }
}
