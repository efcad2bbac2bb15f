/*
 * Writes log entries to daily files through NLog and manages those files from the UI. Initialize
 * must run first: it builds the file targets, installs them as the global NLog configuration, and
 * sets the shared logger and enable flag. Exception and Info check that flag and logger, so calls
 * made before Initialize, or after it failed, write nothing. Exception and Info serialize their
 * writes on one lock object. The clearing, deleting and zip-export helpers all work on
 * GlobalParameters.ErrorLogDirectoryPath, whose getter creates the folder when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace ZigBeeDemo
{
    public class ErrorLog
    {
        /// <summary>
        /// Null until Initialize completes. Both this and enable are reset at the start of
        /// Initialize, so a failing re-initialization turns logging off.
        /// </summary>
        static NLog.Logger logger = null;
        static bool enable = false;
        static object lockobj = new object();

        public static void Initialize(bool autoclear, int days)
        {
            try
            {
                logger = null;
                enable = false;

                LoggingConfiguration logConfig = new LoggingConfiguration();


                FileTarget logError = new FileTarget();
                logError.Name = NLog.LogLevel.Error.Name;
                // Error entries go to one file per day, named Error_ plus ${shortdate}, in the log
                // directory.
                logError.FileName = GlobalParameters.ErrorLogDirectoryPath + "/" + NLog.LogLevel.Error.Name + "_${shortdate}.log";
                logError.Layout =
                    @"****************************************${newline}" +
                    "LogTime:" + @"${longdate}${newline}" +
                    "LogType:" + @"${level}${newline}" +
                    "ComputerInfo:" + @"${windows-identity}${newline}" +
                    "ProcessInfo:" + @"${processid} | ${processname}${newline}" +
                    "ThreadInfo:" + @"${threadid} | ${threadname}${newline}" +
                    "StackTrace:" + @"${stacktrace}${newline}" +
                    "Content:" + @"${message}";
                logConfig.AddTarget(NLog.LogLevel.Error.Name + "Log", logError);
                // Each rule enables exactly one level, so only Error reaches this target and only
                // Info reaches the second one. Warn, Debug and the other levels are written
                // nowhere by this configuration.
                LoggingRule errorRule = new LoggingRule("*", logError);
                errorRule.EnableLoggingForLevel(NLog.LogLevel.Error);
                logConfig.LoggingRules.Add(errorRule);


                FileTarget logInfo = new FileTarget();
                logInfo.Name = NLog.LogLevel.Info.Name;
                logInfo.FileName = GlobalParameters.ErrorLogDirectoryPath + "/" + NLog.LogLevel.Info.Name + "_${shortdate}.log";
                logInfo.Layout =
                    @"****************************************${newline}" +
                    "LogTime:" + @"${longdate}${newline}" +
                    "LogType:" + @"${level}${newline}" +
                    "ComputerInfo:" + @"${windows-identity}${newline}" +
                    "ProcessInfo:" + @"${processid} | ${processname}${newline}" +
                    "ThreadInfo:" + @"${threadid} | ${threadname}${newline}" +
                    "StackTrace:" + @"${stacktrace}${newline}" +
                    "Content:" + @"${message}";
                logConfig.AddTarget(NLog.LogLevel.Info.Name + "Log", logInfo);
                LoggingRule infoRule = new LoggingRule("*", logInfo);
                infoRule.EnableLoggingForLevel(NLog.LogLevel.Info);
                logConfig.LoggingRules.Add(infoRule);

                // Assigning the configuration replaces any earlier NLog setup for the whole
                // process.
                LogManager.Configuration = logConfig;
                logger = LogManager.GetLogger("Logger");

                enable = true;

                // Cleanup runs only after enable is set, because ClearExpireDays returns at once
                // while logging is disabled.
                if (autoclear)
                    ClearExpireDays(days);
            }
            catch
            {
                enable = false;
            }
        }

        public static void Exception(Exception ex)
        {
            if (enable && logger != null)
            {
                lock (lockobj)
                {
                    Exception exception = ex;
                    // Walks the InnerException chain and writes one Error entry per exception,
                    // from outermost to innermost. Because this is a do-while, ex itself must not
                    // be null.
                    do
                    {
                        logger.Error(exception, string.Format("{0}{1}", exception.Message, exception.StackTrace));
                        exception = exception.InnerException;
                    }
                    while (exception != null);
                }
            }
        }

        public static void Info(string info)
        {
            if (enable && logger != null)
            {
                lock (lockobj)
                {
                    logger.Info(info);
                }
            }
        }

        public static void ClearExpireDays(int days)
        {
            if (!enable)
                return;

            // The getter creates the folder, so the Exists check here only matters if it is
            // removed in between.
            string path = GlobalParameters.ErrorLogDirectoryPath;
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            DirectoryInfo life = new DirectoryInfo(path);
            FileInfo[] lifeFiles = life.GetFiles("*.log");

            if (lifeFiles.Length == 0)
                return;

            foreach (FileInfo file in lifeFiles)
            {
                string name = Path.GetFileNameWithoutExtension(file.FullName);
                // Only the Error_ prefix is stripped, so a file is considered only when the rest
                // of its name parses as a date in the current culture. For example, with days 30,
                // a file dated 31 days ago is deleted and one dated today is kept.
                string datetime = name.Replace("Error_", "");
                DateTime dt = DateTime.Now;
                if (DateTime.TryParse(datetime, out dt))
                {
                    if ((DateTime.Now - dt).TotalDays > days)
                    {
                        try
                        {
                            // Delete failures are ignored, so one file that cannot be removed does
                            // not stop the rest.
                            file.Delete();
                        }
                        catch { }
                    }
                }
            }
        }

        public static bool DeleteAllErrorLogs()
        {
            try
            {
                // Removes only files ending in .log; other files in the folder stay.
                if (Directory.Exists(GlobalParameters.ErrorLogDirectoryPath))
                {
                    string[] fileNames = Directory.GetFiles(GlobalParameters.ErrorLogDirectoryPath);
                    foreach (string item in fileNames)
                    {
                        if (item.EndsWith(".log"))
                            File.Delete(item);
                    }
                }
                // Success is reported even when the folder did not exist. Any exception is logged,
                // which writes only if logging is enabled, and is reported with the failure
                // message.
                System.Windows.MessageBox.Show(Properties.Resources.FORM_LOG_REMOVEERRORLOGS_SUCCESS);

                return true;
            }
            catch (Exception ex)
            {
                Exception(ex);

                System.Windows.MessageBox.Show(Properties.Resources.FORM_LOG_REMOVEERRORLOGS_FAILED);
                return false;
            }
        }

        public static bool ExportErrorLogsToZip()
        {
            try
            {
                Microsoft.Win32.SaveFileDialog fileDialog = new Microsoft.Win32.SaveFileDialog();
                // The starting folder comes from the Globalization section of the profile file.
                fileDialog.InitialDirectory = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                fileDialog.Filter = "ZIP|*.zip";
                fileDialog.FileName = string.Format("Telveria_Land_Wireless_ErrorLog_{0}", DateTime.Now.ToString("yyyyMMdd"));
                // A cancelled dialog skips the export but still returns true. Compression errors
                // are caught and only logged by the inner catch, so false is returned only when
                // building or showing the dialog throws.
                if (fileDialog.ShowDialog().GetValueOrDefault())
                {
                    try
                    {
                        System.Version version = GlobalParameters.AssemblyVersion;
                        // The running assembly version, formatted as V major.minor.build, is
                        // written as an Error entry before compressing, so it ends up inside the
                        // archived logs.
                        Exception ex = new Exception(string.Format("V{0}.{1}.{2}", version.Major, version.Minor, version.Build));
                        ErrorLog.Exception(ex);

                        SystemEx.ICEZipLib.ZipHelper zip = new SystemEx.ICEZipLib.ZipHelper();
                        zip.Compress(fileDialog.FileName, "680", GlobalParameters.ErrorLogDirectoryPath);
                        // The folder opened in Explorer is everything before the last backslash of
                        // the chosen file path.
                        string newPath = fileDialog.FileName.Substring(0, fileDialog.FileName.LastIndexOf("\\"));
                        if (Directory.Exists(newPath))
                        {
                            Process.Start("explorer.exe", newPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.Exception(ex);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
