/*
 * Static wrapper around the logging library that the rest of the program calls for tracing and
 * exception reports, plus a class that summarizes the runtime environment. An Initialize overload
 * must run first: it builds a configuration with one file per enabled level (or, for database
 * output, a single SQLite target), installs it globally, takes a logger and raises the enable
 * flag. Until then, and after a failed setup, every write method does nothing. All writes pass
 * through one lock, and old logs are pruned by ClearExpireDays according to the output type
 * recorded during setup. MyEnvironment reads OS version, bitness and runtime details and formats
 * them as tab-separated text.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using Selbera.Log;
using Selbera.Log.Layouts;
using Selbera.Log.Targets;
using Selbera.Log.Config;
using System.Data.Common;

namespace torlaRia.Main
{
    /// <summary>
    /// All state is static, so there is one logging setup per process; calling an Initialize
    /// overload again replaces the global configuration and the logger.
    /// </summary>
    public class LogWrapper
    {
        private static bool _DiagnosticsMode = false;

        public static bool DiagnosticsMode
        {
            get { return _DiagnosticsMode; }
            set { _DiagnosticsMode = value; }
        }

        /// <summary>
        /// Layout shared by every file target: a separator line followed by labelled time, level,
        /// identity, process, thread, stack trace, call site and message, each on its own line.
        /// </summary>
        private const string LOG_LAYOUT = "****************************************${newline}LogTime:${longdate}${newline}LogType:${level}${newline}" +
               "ComputerInfo:${windows-identity}${newline}ProcessInfo:${processid} | ${processname}${newline}ThreadInfo:${threadid} | ${threadname}${newline}StackTrace:${stacktrace}${newline}" +
               "CallSite:${callsite:className=True:fileName=True:includeSourcePath=False:methodName=True}${newline}" +
               "Content:${message}";

        /// <summary>
        /// Win32 INI reader used to consult ./NLog.cfg, a path resolved against the current working
        /// directory rather than the executable folder. The value for the given section and key is
        /// copied into a caller-sized StringBuilder, with the default used when the key is absent.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Null until an Initialize overload succeeds; every write method checks it together with
        /// enable.
        /// </summary>
        private static Logger logger = null;
        private static bool enable = false;
        /// <summary>
        /// Shared monitor that serializes all writes through logger, so entries from different
        /// threads are issued one at a time.
        /// </summary>
        private static Object lockobj = new Object();

        /// <summary>
        /// Set by the private Initialize and read by ClearExpireDays to choose between deleting old
        /// files and deleting old database rows; it stays None unless that overload runs.
        /// </summary>
        static OutputType _OutputType = OutputType.None;

        /// <summary>
        /// Setting this to true without an initialized logger has no effect, because the write
        /// methods also require logger to be non-null.
        /// </summary>
        public static bool Enable
        {
            get { return enable; }
            set { enable = value; }
        }

        /// <summary>
        /// 
        ///  以FIPS模式创建软件日志
        /// 
        /// </summary>
        /// <param name="company"></param>
        /// <param name="product"></param>
        /// <param name="level"></param>
        /// <param name="autoclear">如果当前日志目录下的日志有过期的，是否自动随着系统启动删除</param>
        /// <param name="days">以日期为参考单位，多久限期</param>
        public static void Initialize(string company, string product, LogLevel level, bool autoclear, int days)
        {
            // Delegates to the private initializer with file output, a 30-day expiry and log files
            // stored under the roaming application data folder.
            Initialize(OutputType.File, true, 30, company, product, level, true);
        }

        /// <summary>
        /// 多次传入 company product 值
        /// </summary>
        /// <param name="company"></param>
        /// <param name="product"></param>
        /// <param name="level"></param>
        /// <param name="autoclear"></param>
        /// <param name="days"></param>
        /// <param name="isApplicationDataLogs">日志文件是否需要保存在系统的应用程序数据目录中，如果不进行这一步会导致FIPS模式下无法记录日志</param>
        public static void Initialize(string company, string product, LogLevel level, bool autoclear, int days, bool isApplicationDataLogs)
        {
            // Like the previous overload, but the caller picks the roaming (true) or local (false)
            // application data folder for the log files; output goes to files and expiry is fixed
            // at 30 days.
            Initialize(OutputType.File, true, 30, company, product, level, isApplicationDataLogs);
        }

        /// <summary>
        /// Configures file targets directly with optional archiving. A non-positive maxArchiveFiles
        /// or archiveAboveSize, or FileArchivePeriod.None, leaves that target property unset. Files
        /// go under ApplicationData\company\product\logDir.
        /// </summary>
        public static void Initialize(string company, string product, string logDir, LogLevel level, int maxArchiveFiles, int archiveAboveSize, FileArchivePeriod archivePeriod)
        {
            enable = true;
            LogLevel[] levels = new LogLevel[] { LogLevel.Trace, LogLevel.Debug, LogLevel.Info, LogLevel.Warn, LogLevel.Error, LogLevel.Fatal };
            LoggingConfiguration configuration = new LoggingConfiguration();
            for (int i = 0; i < levels.Length; i++)
            {
                // A CompareTo result above zero means this level ranks below the threshold, so it
                // gets no target. With level Info, Trace and Debug are skipped, and Info, Warn,
                // Error and Fatal each get their own file.
                if (level.CompareTo(levels[i]) > 0) continue;
                FileTarget file = new FileTarget();
                file.Name = levels[i].Name;
                if (maxArchiveFiles > 0) file.MaxArchiveFiles = maxArchiveFiles;
                if (archiveAboveSize > 0) file.ArchiveAboveSize = archiveAboveSize;
                if (archivePeriod != FileArchivePeriod.None) file.ArchiveEvery = archivePeriod;
                // The UTC date is formatted once when this runs, so the file name stays the same
                // until Initialize runs again, even if the process keeps running into the next
                // day.
                file.FileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + company + "\\" + product + "\\" + logDir + "\\" + levels[i].Name + "_" + DateTime.UtcNow.ToString("yyyy-MM-dd") + ".log";
                file.Layout = LOG_LAYOUT;
                configuration.AddTarget(levels[i].Name + "Log", file);
                // Each rule enables a single level, so an entry lands only in its own level's file
                // and not in the files of other levels.
                LoggingRule rule = new LoggingRule("*", file);
                rule.EnableLoggingForLevel(levels[i]);
                configuration.LoggingRules.Add(rule);
            }
            // GlobalThreshold drops entries below level before any rule is checked; assigning
            // Configuration afterwards puts the new targets into effect.
            LogManager.GlobalThreshold = level;
            LogManager.Configuration = configuration;
            // The logger is named after the executing assembly's full name, while the private
            // initializer uses a fixed name; the rules match "*", so either name reaches the
            // targets.
            logger = LogManager.GetLogger(Assembly.GetExecutingAssembly().FullName);
            ClearExpireDays(Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), company, product, "Logs"), 15);
        }

        /// <summary>
        /// Core setup behind the two public file overloads, run in this order: logger and enable
        /// are cleared so nothing writes during reconfiguration; the NLog.cfg Disable switch can
        /// stop setup early; targets are built and installed; only then is logging enabled and old
        /// logs pruned.
        /// </summary>
        private static void Initialize(OutputType type, bool autoclear, int days, string company, string product, LogLevel level, bool isApplicationDataLogs)
        {
            try
            {
                logger = null;
                //隐藏：等待程序读取完配置文件进行引用设置
                enable = false;
                _OutputType = type;
                if (_OutputType == OutputType.None)
                {
                    // OutputType.None leaves logging off with a null logger.
                    return;
                }
                StringBuilder sb = new StringBuilder(255);
                // A Disable=1 entry in section NLog of ./NLog.cfg turns logging off whatever the
                // caller asked for. Any other value, a missing key or a missing file lets setup
                // continue.
                GetPrivateProfileString("NLog", "Disable", "", sb, 255, "./NLog.cfg");
                if (sb.ToString().Equals("1"))
                {
                    enable = false;
                    return;
                }
                LoggingConfiguration configuration = new LoggingConfiguration();

                if (type == OutputType.Database)
                {
                    // When the database file is missing, it is seeded from an embedded resource;
                    // this existence check uses a path relative to the current working directory.
                    if (!File.Exists("Data/Logs.dat"))
                    {
                        CreateLogDB();
                    }
                    DatabaseTarget dbTarget = new DatabaseTarget();
                    dbTarget.DBProvider = "SQLITE";
                    dbTarget.Name = "Database";
                    // The connection string points at Data\Logs.dat in the folder of the executing
                    // assembly.
                    dbTarget.ConnectionString = String.Format("data source={0}\\Data\\Logs.dat", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                    // Each entry becomes one applog row. The four parameters are rendered from the
                    // layouts below, and content carries the full diagnostic text, including
                    // exception type, method, message and stack trace.
                    dbTarget.CommandText = "insert into applog(timestamp,loglevel,message,content) values(@timestamp,@loglevel,@message,@content)";
                    dbTarget.Parameters.Add(new DatabaseParameterInfo("@timestamp", "${longdate}"));
                    dbTarget.Parameters.Add(new DatabaseParameterInfo("@loglevel", "${level}"));
                    dbTarget.Parameters.Add(new DatabaseParameterInfo("@message", "${message}"));
                    dbTarget.Parameters.Add(new DatabaseParameterInfo("@content", "LogTime:${longdate}${newline}LogLevel:${level}${newline}ComputerInfo:${windows-identity}${newline}Process Info:${processid} | ${processname}${newline}Thread Info:${threadid} | ${threadname}${newline}CallStack:${stacktrace}${newline}CallSite:${callsite:className=True:fileName=True:includeSourcePath=False:methodName=True}${newline}Message:${message}${newline}=========${newline}ExceptionType:${exception:format=Type}${newline}Exception Method:${exception:format=Method}${newline}ExceptionMessage:${exception:format=Message}${newline}ExceptionStackTrace:${exception:format=StackTrace}"));
                    configuration.AddTarget("database", dbTarget);
                    // A single rule from Trace upward; the GlobalThreshold set afterwards still
                    // filters out anything below level.
                    LoggingRule rule = new LoggingRule("*", LogLevel.Trace, dbTarget);
                    configuration.LoggingRules.Add(rule);
                }
                else
                {
                    LogLevel[] levels = new LogLevel[] { LogLevel.Trace, LogLevel.Debug, LogLevel.Info, LogLevel.Warn, LogLevel.Error, LogLevel.Fatal };
                    for (int j = 0; j < levels.Length; j++)
                    {
                        // Same threshold skip as in the public overload: levels ranking below
                        // level get no file target.
                        if (level.CompareTo(levels[j]) > 0) continue;
                        FileTarget file = new FileTarget();
                        file.Name = levels[j].Name;
                        //添加7.5需求：日志文件保存
                        if (isApplicationDataLogs)
                        {
                            file.FileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + company + "\\" + product + "\\Logs\\" + levels[j].Name + "_" + DateTime.UtcNow.ToString("yyyy-MM-dd") + ".log";
                        }
                        else
                        {
                            file.FileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + company + "\\" + product + "\\Logs\\" + levels[j].Name + "_" + DateTime.UtcNow.ToString("yyyy-MM-dd") + ".log";
                        }
                        file.Layout = LOG_LAYOUT;
                        configuration.AddTarget(levels[j].Name + "Log", file);
                        LoggingRule rule = new LoggingRule("*", file);
                        rule.EnableLoggingForLevel(levels[j]);
                        configuration.LoggingRules.Add(rule);
                    }
                }
                LogManager.GlobalThreshold = level;
                LogManager.Configuration = configuration;
                // Every write method shares this one named logger.
                logger = LogManager.GetLogger("CSTLogger");
                // Enabled only after the configuration and the logger are in place.
                enable = true;
                string logDir = "";
                if (isApplicationDataLogs)
                {
                    logDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), company, product, "Logs");
                }
                else
                {
                    logDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), company, product, "Logs");
                }

                // Pruning runs last and acts only for file output. With days 30, a log whose name
                // parses to a date more than 30 days before now is deleted.
                ClearExpireDays(logDir, days);
            }
            catch (Exception exc)
            {
                // The failure is only written if it happens after enable was raised, for example
                // during pruning; a failure earlier in setup finds logger null and enable false,
                // so nothing is recorded. Logging is then switched off.
                Exception(exc);
                enable = false;
            }

        }

        /// <summary>
        /// Each write method does nothing until initialization enables logging, and takes lockobj
        /// so calls from several threads are issued one after another.
        /// </summary>
        public static void Trace(string msg)
        {
            if (enable && logger != null)
            {
                lock (lockobj)
                {
                    logger.Trace(msg);
                }
            }
        }

        /// <summary>
        /// Same guard and lock as Trace; the entry reaches a target only if Debug is at or above
        /// the configured level.
        /// </summary>
        public static void Debug(string msg)
        {
            if (enable && logger != null)
            {
                lock (lockobj)
                {
                    logger.Debug(msg);
                }
            }
        }

        /// <summary>
        /// Same guard and lock as Trace, writing at Info level.
        /// </summary>
        public static void Info(string msg)
        {
            if (enable && logger != null)
            {
                lock (lockobj)
                {
                    logger.Info(msg);
                }
            }
        }

        /// <summary>
        /// Same guard and lock as Trace, writing at Warn level.
        /// </summary>
        public static void Warn(string msg)
        {
            if (enable && logger != null)
            {
                lock (lockobj)
                {
                    logger.Warn(msg);
                }
            }
        }

        /// <summary>
        /// Walks the InnerException chain and logs every link as a separate error entry, outermost
        /// first, with message and stack trace joined into the text. ex must not be null, since the
        /// loop reads its Message before any check.
        /// </summary>
        public static void Exception(Exception ex)
        {
            if (enable && logger != null)
            {
                lock (lockobj)
                {
                    Exception e = ex;
                    do
                    {
                        logger.ErrorException(e.Message + e.StackTrace, e);
                        e = e.InnerException;
                    } while (e != null);
                }
            }
        }

        /// <summary>
        /// Accepts any object and passes it to the logger unchanged, leaving its formatting to the
        /// logger.
        /// </summary>
        public static void Fatal(object obj)
        {
            if (enable && logger != null)
            {
                lock (lockobj)
                {
                    logger.Fatal(obj);
                }
            }
        }

        /// <summary>
        /// Prunes according to the output type recorded during the private initialization: File
        /// deletes old *.log files by the date in their names, Database deletes old applog rows,
        /// and None does nothing.
        /// </summary>
        public static void ClearExpireDays(string logDir, int days)
        {
            if (_OutputType == OutputType.File)
            {
                // The folder is created if missing, so the file listing below cannot fail on a
                // first run.
                if (!Directory.Exists(logDir)) Directory.CreateDirectory(logDir);
                DirectoryInfo logDirInfo = new DirectoryInfo(logDir);
                FileInfo[] fis = logDirInfo.GetFiles("*.log");
                if (fis.Length == 0) return;
                foreach (FileInfo fi in fis)
                {
                    string name = Path.GetFileNameWithoutExtension(fi.FullName);
                    // Strips the Debug_, Info_ and Error_ prefixes to leave the date text. A name
                    // such as Error_ followed by a yyyy-MM-dd date parses; a name whose remaining
                    // text is not a date fails TryParse and the file is kept.
                    string dateText = name.Replace("Debug_", "");
                    dateText = dateText.Replace("Info_", "");
                    dateText = dateText.Replace("Error_", "");
                    DateTime date = DateTime.Now;
                    if (DateTime.TryParse(dateText, out date))
                    {
                        // TotalDays includes the current time of day. With days 15, a file dated
                        // 15 days back is deleted once the clock is past midnight, because 15 plus
                        // the elapsed hours exceeds 15; a file dated 14 days back is kept.
                        if ((DateTime.Now - date).TotalDays > days)
                        {
                            try
                            {
                                // A failed delete, such as on a file still held open, is logged
                                // and the loop moves on to the next file.
                                fi.Delete();
                            }
                            catch (Exception exc)
                            {
                                Exception(exc);
                            }
                        }
                    }
                }
            }
            else if (_OutputType == OutputType.Database)
            {
                try
                {
                    // SQLite is loaded by reflection from System.Data.SQLite.dll, with no
                    // compile-time reference; a missing assembly surfaces as an exception that is
                    // caught and logged below.
                    Assembly sqllteAssembly = Assembly.LoadFrom("System.Data.SQLite.dll");
                    Type sqliteConnectionType = sqllteAssembly.GetType("System.Data.SQLite.SQLiteConnection", true);
                    using (IDbConnection connection = (IDbConnection)Activator.CreateInstance(sqliteConnectionType))
                    {
                        connection.ConnectionString = String.Format("data source={0}\\Data\\Logs.dat", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                        connection.Open();
                        IDbCommand cmd = connection.CreateCommand();
                        cmd.CommandText = "delete from applog where timestamp<@date";
                        IDbDataParameter dbParameter = cmd.CreateParameter();
                        dbParameter.ParameterName = "@date";
                        dbParameter.DbType = DbType.DateTime;
                        // The cutoff is midnight today minus days-1 days. With days 15, rows
                        // stamped before the start of the day 14 days ago are removed, keeping
                        // today plus the 14 days before it.
                        dbParameter.Value = DateTime.Now.Date.AddDays(-days + 1);
                        cmd.Parameters.Add(dbParameter);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception exc)
                {
                    Exception(exc);
                }
            }
        }

        /// <summary>
        /// Shrinks each .log file in the Logs folder beside the executing assembly that is at least
        /// sizeMB whole megabytes, keeping only its second half. The tail is copied into a
        /// temporary GUID-named file, the original is deleted, and the copy takes its name.
        /// </summary>
        public static void CutMassLogFile(int sizeMB)
        {
            DirectoryInfo logDirInfo = new DirectoryInfo(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Logs");
            FileInfo[] fis = logDirInfo.GetFiles("*.log");
            if (fis.Length == 0) return;
            foreach (FileInfo fi in fis)
            {
                // Integer division floors the size. A 5,242,880-byte file counts as 5 MB and is
                // cut for any sizeMB up to 5; a 3,040,870-byte file counts as 2 and is skipped
                // when sizeMB is 3.
                if ((fi.Length / 1024 / 1024) < sizeMB)
                {
                    continue;
                }
                string name = Path.GetFileNameWithoutExtension(fi.FullName);
                string dateText = name.Replace("Debug_", "");
                dateText = dateText.Replace("Error_", "");
                DateTime date = DateTime.Now;
                // Only files whose name, after removing Debug_ or Error_, parses as a date are
                // cut.
                if (DateTime.TryParse(dateText, out date))
                {
                    string movefile = logDirInfo.FullName + "\\" + Guid.NewGuid().ToString() + ".log";
                    try
                    {
                        using (FileStream fr = new FileStream(fi.FullName, FileMode.Open))
                        {
                            // Copying starts at the midpoint: for a 6 MB file, the last 3 MB are
                            // kept, read and written in 512 KB chunks.
                            fr.Seek(fr.Length / 2, SeekOrigin.Begin);
                            using (FileStream fw = new FileStream(movefile, FileMode.Create))
                            {
                                byte[] buffer = new byte[512 * 1024];
                                int n = fr.Read(buffer, 0, buffer.Length);
                                while (n > 0)
                                {
                                    fw.Write(buffer, 0, n);
                                    fw.Flush();
                                    n = fr.Read(buffer, 0, buffer.Length);
                                }
                            }
                        }
                        // The original is deleted only after the tail copy has been fully written
                        // and closed.
                        fi.Delete();
                        File.Move(movefile, fi.FullName);
                    }
                    catch (Exception exc)
                    {
                        Exception(exc);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the embedded resource stream into Data/Logs.dat relative to the current working
        /// directory, creating the Data folder if needed. It returns false and logs the exception
        /// if the resource is missing or any read or write fails.
        /// </summary>
        private static bool CreateLogDB()
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                string resName = "NLog.Logs.dat";
                Stream reader = assembly.GetManifestResourceStream(resName);
                int byteCount = (int)reader.Length;
                byte[] data = new byte[byteCount];
                reader.Read(data, 0, byteCount);
                if (!Directory.Exists("Data"))
                {
                    Directory.CreateDirectory("Data");
                }
                using (FileStream fs = new FileStream("Data/Logs.dat", FileMode.Create))
                {
                    fs.Write(data, 0, data.Length);
                }
                return true;
            }
            catch (Exception exc)
            {
                Exception(exc);
                return false;
            }
        }

        /// <summary>
        /// Reads the OutputType key in section NLog of ./NLog.cfg and matches it
        /// case-insensitively: "file" and "database" select those outputs, and any other value or a
        /// missing key gives None.
        /// </summary>
        private static OutputType ReadOutputType()
        {
            StringBuilder sb = new StringBuilder(255);
            GetPrivateProfileString("NLog", "OutputType", "", sb, 255, "./NLog.cfg");
            string output = sb.ToString().ToLower();
            if (output.Equals("file")) return OutputType.File;
            else if (output.Equals("database")) return OutputType.Database;
            else return OutputType.None;

        }

    }

    /// <summary>
    /// Captures the OS version once in the constructor. The other properties read live values from
    /// Environment on each access, while SystemByteLength queries WMI on first use.
    /// </summary>
    public class MyEnvironment
    {
        /// <summary>
        /// Values are assigned by GetWindowsVersion; WinErr is the default that remains when no
        /// branch there matches.
        /// </summary>
        public enum SystemOS
        {
            WinErr = 0,
            Win95 = 1,
            Win98 = 2,
            WinME = 3,
            WinNT = 4,
            Win2K = 5,
            WinXP = 6,
            Win32s = 7,
            WinVista = 8,
            Win7 = 9
        }

        private int _MajorVersion;
        private int _MinorVersion;
        private int _Revision;
        private int _BuildNumber;
        private SystemOS _OSID;
        /// <summary>
        /// Cached WMI result for SystemByteLength; null until the first read.
        /// </summary>
        private string systemByteLength;
        public MyEnvironment()
        {
            GetWindowsVersion();
        }

        /// <summary>
        /// 获取计算机名称
        /// </summary>
        public string MachineName
        {
            get { return Environment.MachineName; }
        }

        /// <summary>
        /// 当前登录到 Windows3 上的用户名
        /// </summary>
        public string UserName
        {
            get { return Environment.UserName; }
        }

        /// <summary>
        ///  获取与当前登录账户关联的网络域名称
        /// </summary>
        public string UserDomainName
        {
            get { return Environment.UserDomainName; }
        }

        /// <summary>
        /// 获取当前计算机上的CPU核数信息
        /// </summary>
        public string ProcessorCount
        {
            get { return Environment.ProcessorCount.ToString(); }
        }

        /// <summary>
        /// 获取当前程序运行的运行时版本信息,
        /// </summary>
        public string RuntimeVersion
        {
            get { return Environment.Version.ToString(); }
        }
        /// <summary>
        /// 获取操作系统主版本号，
        /// </summary>
        public int MajorVersion
        {
            get { return _MajorVersion; }
        }
        /// <summary>
        /// 获取操作系统次版本号
        /// </summary>
        public int MinorVersion
        {
            get { return _MinorVersion; }
        }
        /// <summary>
        /// 获取操作系统修订版本号
        /// </summary>
        public int Revision
        {
            get { return _Revision; }
        }
        /// <summary>
        /// 获取操作系统的内部生成号
        /// </summary>
        public int BuildNumber
        {
            get { return _BuildNumber; }
        }

        /// <summary>
        /// 获取版本号字符串
        /// </summary>
        public string VersionNumber
        {
            // Uses Major.Minor.Revision.Build order, not the Major.Minor.Build.Revision order of
            // System.Version: a Version of 6.1.7601.0 formats as 6.1.0.7601.
            get { return _MajorVersion.ToString() + "." + _MinorVersion.ToString() + "." + _Revision.ToString() + "." + _BuildNumber.ToString(); }
        }

        /// <summary>
        /// 获取操作系统类型
        /// </summary>
        public SystemOS OSID
        {
            get { return _OSID; }
        }

        /// <summary>
        /// 获取系统位数
        /// </summary>
        public string SystemByteLength
        {
            get
            {
                // Computed on first read. A null result from Detect3264 is not kept, so the WMI
                // query runs again on the next read.
                if (string.IsNullOrEmpty(systemByteLength))
                {
                    systemByteLength = Detect3264();
                }
                return systemByteLength;
            }
        }

        /// <summary>
        /// 获取当前进程数据处理宽度位数
        /// </summary>
        public string ProcessByteLength
        {
            // IntPtr.Size is 4 or 8 bytes, giving "32" or "64" for the current process whatever
            // the operating system is.
            get { return (IntPtr.Size * 8).ToString(); }
        }

        /// <summary>
        /// 检测系统是32位还是64位
        /// </summary>
        /// <returns></returns>
        public static string Detect3264()
        {
            // Queries Win32_Processor.AddressWidth through WMI on the local machine and returns it
            // as text, such as "64". With several processor objects the last one read wins; with
            // none the result is null.
            System.Management.ConnectionOptions mConnOption = new System.Management.ConnectionOptions();
            System.Management.ManagementScope mMs = new System.Management.ManagementScope("\\\\localhost", mConnOption);
            System.Management.ObjectQuery mQuery = new System.Management.ObjectQuery("select AddressWidth from Win32_Processor");
            System.Management.ManagementObjectSearcher mSearcher = new System.Management.ManagementObjectSearcher(mMs, mQuery);
            System.Management.ManagementObjectCollection mObjectReturnCollection = mSearcher.Get();
            string addressWidth = null;
            foreach (System.Management.ManagementObject mObject in mObjectReturnCollection)
            {
                addressWidth = mObject["AddressWidth"].ToString();
            }
            return addressWidth;
        }


        /// <summary>
        /// Maps Environment.OSVersion to SystemOS. For NT, 5.0 is Win2K, 5.1 and above is WinXP,
        /// 6.0 is WinVista, 6.x with a minor above 0 is Win7, and major 4 or lower is WinNT. For
        /// the Win32Windows platform, 4.0 is Win95, 4.10 is Win98 and 4.90 is WinME. Any other
        /// combination, including NT major versions above 6, leaves _OSID at WinErr.
        /// </summary>
        private void GetWindowsVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            Version vs = os.Version;
            _MajorVersion = vs.Major;
            _MinorVersion = vs.Minor;
            _Revision = vs.Revision;
            _BuildNumber = vs.Build;
            if (os.Platform == PlatformID.Win32NT && vs.Major == 5)
            {
                if (vs.Minor > 0)
                {
                    _OSID = SystemOS.WinXP;
                }
                else
                {
                    _OSID = SystemOS.Win2K;
                }
            }
            else if (os.Platform == PlatformID.Win32NT && vs.Major == 6)
            {
                if (vs.Minor > 0)
                {
                    _OSID = SystemOS.Win7;
                }
                else
                {
                    _OSID = SystemOS.WinVista;
                }
            }
            else if (os.Platform == PlatformID.Win32NT && vs.Major <= 4)
            {
                _OSID = SystemOS.WinNT;
            }
            else if (os.Platform == PlatformID.Win32Windows)
            {
                if (vs.Major >= 4 && vs.Minor > 0)
                {
                    if (vs.Minor < 90)
                    {
                        _OSID = SystemOS.Win98;
                    }
                    else
                    {
                        _OSID = SystemOS.WinME;
                    }
                }
                else
                {
                    _OSID = SystemOS.Win95;
                }
            }
            else if (os.Platform == PlatformID.Win32S)
            {
                _OSID = SystemOS.Win32s;
            }
        }

        /// <summary>
        /// Produces one tab-separated name/value pair per CRLF-terminated line; reading
        /// SystemByteLength here runs the WMI query if it has not yet produced a value.
        /// </summary>
        public override string ToString()
        {
            string str = "";
            str = string.Format("OS\t{0}\r\n", OSID.ToString());
            str += string.Format("OS Version\t{0}\r\n", VersionNumber);
            str += string.Format("Processor Count\t{0}\r\n", ProcessorCount);
            str += string.Format("RuntimeVersion\t{0}\r\n", RuntimeVersion);
            str += string.Format("ProcessByteLength\t{0}\r\n", ProcessByteLength);
            str += string.Format("SystemByteLength\t{0}\r\n", SystemByteLength);
            str += string.Format("Is64BitOperatingSystem\t{0}\r\n", Environment.Is64BitOperatingSystem);
            str += string.Format("Is64BitProcess\t{0}\r\n", Environment.Is64BitProcess);
            str += string.Format("WorkingSet\t{0}\r\n", Environment.WorkingSet);
            str += string.Format("CurrentCulture\t{0}\r\n", System.Globalization.CultureInfo.CurrentCulture.EnglishName);
            str += string.Format("SoftwareVersion\tv{0}\r\n", GlobalParameters.SoftVersion);
            return str;
        }
    }
}
