/*
 * Copies every file under a source directory's update subfolder into a target directory, keeping
 * the relative subfolder layout, and appends a per-file result log to Report.txt in the target's
 * update subfolder. SetUpdateFile checks that both directories exist, GetUpdateFiles gathers the
 * paths recursively through GetFiles into the static list mList, and Update copies them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Collections;

namespace AutoUpgradeInstaller
{
    public class ClsUpdate
    {
        /// <summary>
        /// Added to the source directory to find the files to copy, and to the target directory to
        /// hold the report.
        /// </summary>
        private const String UPDATE = "\\update\\";
        /// <summary>
        /// Shared accumulator that GetFiles fills and GetUpdateFiles empties.
        /// </summary>
        private static ArrayList mList = new ArrayList();

        internal static void SetUpdateFile(String gSourceDir, String gTargetDir)
        {
            String vSourcePath = gSourceDir + UPDATE;
            String vTargetPath = gTargetDir;

            // If either folder is missing, nothing is copied and no report is written.
            if (!Directory.Exists(vSourcePath) || !Directory.Exists(vTargetPath))
            {
                return;
            }

            String[] vUpdateFiles = GetUpdateFiles(vSourcePath);
            Update(vUpdateFiles, vSourcePath, vTargetPath);
        }

        private static String[] GetUpdateFiles(String gUpdatePath)
        {
            GetFiles(gUpdatePath);
            mList.TrimToSize();

            String[] vFiles = new String[mList.Count];
            mList.CopyTo(vFiles, 0);
            // Cleared after copying so that a later call starts empty instead of repeating earlier
            // paths.
            mList.Clear();

            return vFiles;
        }

        private static void GetFiles(String gPath)
        {
            // Subdirectories are walked before this folder's own files are added, so deeper files
            // appear earlier in the list.
            String[] vChildPath = Directory.GetDirectories(gPath);

            foreach (String vPath in vChildPath)
            {
                GetFiles(vPath);
            }

            mList.AddRange(Directory.GetFiles(gPath));
        }

        private static void RemoveReadonly(string gFile)
        {
            FileInfo vFile = new FileInfo(gFile);
            if (vFile.Exists)
            {
                // Clears only the read-only bit, keeping the other attributes, so the overwriting
                // File.Copy is not refused.
                vFile.Attributes = vFile.Attributes & (~FileAttributes.ReadOnly);
            }
            vFile = null;
        }

        private static void Update(String[] gFiles, String gSourcePath, String gTargetPath)
        {
            if (gFiles.Length == 0)
            {
                return;
            }

            // The report lives here, so the folder must exist before the StreamWriter opens the
            // file.
            if (!Directory.Exists(gTargetPath + UPDATE))
            {
                Directory.CreateDirectory(gTargetPath + UPDATE);
            }

            String vFilename = String.Empty;
            StreamWriter vWriter = null;

            try
            {
                // Opened in append mode, so each run adds a new Start/End block after earlier
                // ones.
                vWriter = new StreamWriter(gTargetPath + "\\update\\Report.txt", true, Encoding.UTF8);

                vWriter.WriteLine("====================================\n");
                vWriter.WriteLine("============Upgrade Start============\n");
                vWriter.WriteLine("====================================\n");
                vWriter.WriteLine(String.Format("==Time:{0}\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                vWriter.WriteLine("==Upgrade Log:\n\n");

                foreach (String vFile in gFiles)
                {
                    try
                    {
                        vFilename = vFile.Replace(gSourcePath, gTargetPath);
                        if (File.Exists(vFilename))
                        {
                            RemoveReadonly(vFilename);
                        }
                        if (!Directory.Exists(Path.GetDirectoryName(vFilename)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(vFilename));
                        }
                        File.Copy(vFile, vFilename, true);
                        vWriter.WriteLine(String.Format("=={0}\t\tUpgrade success.\n\n", vFilename));
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        // Access and I/O failures are logged for that file, and the loop moves on
                        // to the next one.
                        vWriter.WriteLine(String.Format("=={0}\t\tUpgrade fail.\n{1}\n", vFilename, ex.Message));
                    }
                    catch (IOException ex)
                    {
                        vWriter.WriteLine(String.Format("=={0}\t\tUpgrade fail.\n{1}\n", vFilename, ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception ends the loop early, and its message is logged if the report
                // was opened.
                if (vWriter != null)
                    vWriter.WriteLine(ex.Message + "\n");
            }
            finally
            {
                // Runs even after a failure, so an opened report always gets its End banner and is
                // flushed and closed.
                if (vWriter != null)
                {
                    vWriter.WriteLine("====================================\n");
                    vWriter.WriteLine("============Upgrade End===============\n");
                    vWriter.WriteLine("====================================\n\n\n");

                    vWriter.Flush();
                    vWriter.Close();
                }
                vWriter = null;
            }

        }
    }
}
