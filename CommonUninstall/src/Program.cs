/*
 * Uninstalls an MSI product by running msiexec with /x on the first argument and waiting for it to
 * finish. If the application's executable is then gone, it removes the Start Menu shortcut and its
 * folder, the desktop shortcut, and the menu folder once it has no subfolders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
 
namespace CommonUninstall
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			if (args == null || args.Length == 0)
				return;

			string executablePath = Environment.SystemDirectory;
			// Quotes are stripped and then re-added, so "\"a b.msi\"" and "a b.msi" both become /x
			// "a b.msi".
			string strUninstall = String.Format("/x \"{0}\"", args[0].Replace("\"", ""));

			// Custom Arguments
			string applicationPath = args[1];
			string exeName = args[2];

			string shortCutName = args[3];
			string strMenufolderName = args[4];

			Process myProc = new Process();
			myProc.StartInfo = new ProcessStartInfo();
			myProc.StartInfo.FileName = executablePath + "\\" + "msiexec.exe";
			myProc.StartInfo.Arguments = strUninstall;
			myProc.Start();
			// Waiting matters because the File.Exists check below must see the uninstall's result.
			myProc.WaitForExit();

			// The first failing step skips the rest silently.
			try
			{
				// The path is joined with no separator, so applicationPath must end with one. An
				// executable that is still present is read as a cancelled uninstall, and the
				// shortcuts are kept.
				if (File.Exists(applicationPath + exeName))
					return;

				File.Delete(Environment.GetFolderPath
					(Environment.SpecialFolder.CommonPrograms) + "\\" + strMenufolderName + "\\" + shortCutName + "\\" + shortCutName + ".lnk");

				Directory.Delete(Environment.GetFolderPath
					(Environment.SpecialFolder.CommonPrograms) + "\\" + strMenufolderName + "\\" + shortCutName, true);

				//InstallShield also deleted the desktop icon. So deleting it now.
				File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory) +
					"\\" + shortCutName + ".lnk");

                Application.DoEvents();

				//In case you had it is a separate subfolder in Programs menu or if no other programs are existing.
				string[] strDirectories = Directory.GetDirectories(Environment.GetFolderPath
					(Environment.SpecialFolder.CommonPrograms) + "\\" + strMenufolderName);

				// Only subfolders block removal; loose files are deleted recursively.
				if (strDirectories.Length == 0)
					Directory.Delete(Environment.GetFolderPath(
						Environment.SpecialFolder.CommonPrograms) + "\\" + strMenufolderName, true);
			}
			catch
			{
			}

		}

	}
}
