/*
 * Wraps NLog's file and database targets. Each wrapper creates its NLog target when it is
 * constructed, and every property reads or writes that target directly. Inner is what the
 * configuration layer hands to NLog. Archive periods cross between the two enums by member name,
 * and database parameters are added into the list the NLog target exposes.
 */
using System.Collections.Generic;
using Selbera.Log.Layouts;

namespace Selbera.Log.Targets
{
    /// <summary>When a log file is archived (NLog's FileArchivePeriod).</summary>
    public enum FileArchivePeriod
    {
        /// <summary>
        /// Member names must match NLog's FileArchivePeriod names, because ArchiveEvery converts by
        /// name; a name NLog lacks makes Enum.Parse throw.
        /// </summary>
        None,
        Year,
        Month,
        Day,
        Hour,
        Minute,
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }

    /// <summary>Where log records go; wraps the NLog target that does the writing.</summary>
    public abstract class Target
    {
        /// <summary>
        /// Both targets here return a field created together with the wrapper, so Name and the
        /// other properties act on one NLog instance.
        /// </summary>
        internal abstract NLog.Targets.Target Inner { get; }

        public string Name
        {
            get { return Inner.Name; }
            set { Inner.Name = value; }
        }
    }

    /// <summary>Writes each record, rendered by Layout, to the file FileName.</summary>
    public class FileTarget : Target
    {
        private readonly NLog.Targets.FileTarget file = new NLog.Targets.FileTarget();

        internal override NLog.Targets.Target Inner
        {
            get { return file; }
        }

        public string FileName
        {
            // The setter's string becomes an NLog layout; the getter returns that layout's text,
            // or null when none is set.
            get { return file.FileName == null ? null : file.FileName.ToString(); }
            set { file.FileName = value; }
        }

        public Layout Layout
        {
            // Write-only; a null layout, which is also what a null string converts to, sets NLog's
            // layout to null.
            set { file.Layout = value == null ? null : value.Inner; }
        }

        public int MaxArchiveFiles
        {
            get { return file.MaxArchiveFiles; }
            set { file.MaxArchiveFiles = value; }
        }

        public long ArchiveAboveSize
        {
            get { return file.ArchiveAboveSize; }
            set { file.ArchiveAboveSize = value; }
        }

        public FileArchivePeriod ArchiveEvery
        {
            // Converts through the member name: NLog's Day becomes this enum's Day, and the setter
            // does the reverse.
            get { return (FileArchivePeriod)System.Enum.Parse(typeof(FileArchivePeriod), file.ArchiveEvery.ToString()); }
            set { file.ArchiveEvery = (NLog.Targets.FileArchivePeriod)System.Enum.Parse(typeof(NLog.Targets.FileArchivePeriod), value.ToString()); }
        }
    }

    /// <summary>A named parameter of a DatabaseTarget's command, rendered by its layout.</summary>
    public class DatabaseParameterInfo
    {
        internal readonly NLog.Targets.DatabaseParameterInfo Inner;

        public DatabaseParameterInfo(string parameterName, Layout parameterLayout)
        {
            // A null layout passes null on to NLog instead of failing on Inner.
            Inner = new NLog.Targets.DatabaseParameterInfo(parameterName, parameterLayout == null ? null : parameterLayout.Inner);
        }
    }

    /// <summary>Runs CommandText for each record on the database ConnectionString names.</summary>
    public class DatabaseTarget : Target
    {
        private readonly NLog.Targets.DatabaseTarget database = new NLog.Targets.DatabaseTarget();
        private readonly ParameterList parameters;

        public DatabaseTarget()
        {
            // Built once over database.Parameters, so every read of Parameters returns this same
            // wrapper.
            parameters = new ParameterList(database.Parameters);
        }

        internal override NLog.Targets.Target Inner
        {
            get { return database; }
        }

        public string DBProvider
        {
            get { return database.DBProvider; }
            set { database.DBProvider = value; }
        }

        public string ConnectionString
        {
            get { return database.ConnectionString == null ? null : database.ConnectionString.ToString(); }
            set { database.ConnectionString = value; }
        }

        public string CommandText
        {
            get { return database.CommandText == null ? null : database.CommandText.ToString(); }
            set { database.CommandText = value; }
        }

        public ParameterList Parameters
        {
            get { return parameters; }
        }

        /// <summary>The command parameters; each one added is handed on to the NLog target.</summary>
        public class ParameterList
        {
            private readonly IList<NLog.Targets.DatabaseParameterInfo> inner;

            internal ParameterList(IList<NLog.Targets.DatabaseParameterInfo> inner)
            {
                this.inner = inner;
            }

            public void Add(DatabaseParameterInfo parameter)
            {
                // Writes into the list that database.Parameters returned; the wrapper itself keeps
                // nothing.
                inner.Add(parameter.Inner);
            }
        }
    }
}
