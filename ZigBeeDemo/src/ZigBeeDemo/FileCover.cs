/*
 * Copies every file under a source folder over the matching path in a target folder. Each
 * overwritten file is first backed up as a .temp copy, and a log is appended to update\Report.txt
 * in the target. Files refused with access errors are logged and skipped, while any other error
 * rolls back all copies made so far and restores the backups.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace ZigBeeDemo
{
	public class FileCover
	{
		public FileCover()
		{
		}

		private const string UPDATE = @"\update\";
		/// <summary>
		/// Buffer shared by GetFiles, which appends to it, and GetUpdateFiles, which copies it out
		/// and clears it. Calling GetFiles directly leaves entries that the next GetUpdateFiles
		/// call returns.
		/// </summary>
		private static ArrayList mList = new ArrayList();

		public static bool SetUpdateFile(string gSourceDir, string gTargetDir)
		{
			// The trailing backslash keeps the later prefix swap whole: replacing "C:\src\" with
			// "C:\dst\" turns "C:\src\a\b.dll" into "C:\dst\a\b.dll".
			string s = gSourceDir + @"\";
			string t = gTargetDir + @"\";
			// 待更新文件的目录不存在
			if (!Directory.Exists(s) || !Directory.Exists(t))
			{
				return false;
			}
			string[] files = GetUpdateFiles(s);
			return Update(files, s, t);
		}

		// All files will be added to array
		public static string[] GetUpdateFiles(string gUpdatePath)
		{
			GetFiles(gUpdatePath);
			mList.TrimToSize();

			string[] files = new string[mList.Count];
			mList.CopyTo(files, 0);

			mList.Clear();

			return files;
		}

		// Recursive
		public static void GetFiles(string gPath)
		{
			// Depth first, so files in subfolders come before the folder's own files.
			string[] directs = Directory.GetDirectories(gPath);
			foreach (string direct in directs)
			{
				GetFiles(direct);
			}
			mList.AddRange(Directory.GetFiles(gPath));
		}

		// Remove ReadOnly property of file
		public static void RemoveReadonly(string gFile)
		{
			FileInfo fileInfo = new FileInfo(gFile);
			if (fileInfo.Exists)
			{
				fileInfo.Attributes &= ~FileAttributes.ReadOnly;
			}
			fileInfo = null;
		}

		private static bool Update(string[] gFiles, string gSourcePath, string gTargetPath)
		{
			// An empty source returns false before the update folder or the log is touched.
			if (gFiles.Length == 0)
			{
				return false;
			}
			if (!Directory.Exists(gTargetPath + @UPDATE))
			{
				Directory.CreateDirectory(gTargetPath + @UPDATE);
			}
			string targetFilePath = string.Empty;
			StreamWriter sw = null;
			string[] CopyFiles = new string[gFiles.Length];
			string[] TempFiles = new string[gFiles.Length];
			try
			{
				sw = new StreamWriter(gTargetPath + @"\update\Report.txt", true, Encoding.UTF8);
				sw.WriteLine("====================================\n");
				sw.WriteLine("============Upgrade Start============\n");
				sw.WriteLine("====================================\n");
				sw.WriteLine(string.Format("==Time:{0}\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
				sw.WriteLine("==Upgrade Log:\n\n");
				int i = 0;
				int j = 0;
				foreach (string gFile in gFiles)
				{
					try
					{
						// Replace swaps every occurrence of the source prefix in the path, not
						// just the leading one.
						targetFilePath = gFile.Replace(gSourcePath, gTargetPath);

						// 先备份
						if (File.Exists(targetFilePath))
						{
							RemoveReadonly(targetFilePath);
							File.Copy(targetFilePath, targetFilePath + ".temp", true); // "overWrite=true"
							TempFiles[j] = targetFilePath + ".temp";
							j++;
						}

						if (!Directory.Exists(Path.GetDirectoryName(targetFilePath)))
						{
							Directory.CreateDirectory(Path.GetDirectoryName(targetFilePath));
						}

						File.Copy(gFile, targetFilePath, true); // "overWrite=true"
						CopyFiles[i] = targetFilePath;
						i++;
						sw.WriteLine(string.Format("=={0}\t\tUpgrade success.\n\n", targetFilePath));
					}
					catch (UnauthorizedAccessException err)
					{
						sw.WriteLine(string.Format("=={0}\t\tUpgrade fail.\n{1}\n", targetFilePath, err.Message));
					}
				}
				// Backups are kept only until the whole run succeeds.
				foreach (var tempFile in TempFiles)
					if (tempFile != null)
						File.Delete(tempFile);
				sw.WriteLine("====================================\n");
				sw.WriteLine("============Upgrade End===============\n");
				sw.WriteLine("====================================\n\n\n");
				sw.Flush();
				sw.Close();
				sw = null;
				return true;
			}
			catch (Exception ex)
			{
				// Rollback first deletes each copied target, then moves each .temp backup back to
				// its name by stripping the last extension. If that move fails, the backup is
				// deleted. New files are thus removed and overwritten ones restored.
				if (sw != null)
					sw.WriteLine(ex.Message + "\n");
				// Restore original file
				foreach (string copyFile in CopyFiles)
					if (copyFile != null)
						File.Delete(copyFile);
				foreach (string tempFile in TempFiles)
					if (tempFile != null)
					{
						try
						{
							File.Move(tempFile, tempFile.Substring(0, tempFile.LastIndexOf(".")));
						}
						catch
						{
							File.Delete(tempFile);
						}
					}
				if (sw != null)
				{
					sw.WriteLine("====================================\n");
					sw.WriteLine("============Upgrade End===============\n");
					sw.WriteLine("====================================\n\n\n");
					sw.Flush();
					sw.Close();
				}
				sw = null;
				return false;
			}
		}
	}
}
