using System;

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// A firmware version as the instruments report it: a prefix naming the instrument or board
    /// ("HPC-LLP", "APC2", ...) and the version numbers.
    /// </summary>
    [Serializable]
    public class iVersion
    {
        public iVersion()
        {
            Prefix = string.Empty;
        }

        /// <summary>The version read from a version reply (see iAnalyzer.CSTVersionToiVersion).</summary>
        public iVersion(string text)
        {
            iVersion v = iAnalyzer.CSTVersionToiVersion(text);
            Prefix = v.Prefix;
            MajorVersion = v.MajorVersion;
            MinorVersion = v.MinorVersion;
            BuildNumber = v.BuildNumber;
            Revision = v.Revision;
        }

        public iVersion(string prefix, int majorVersion, int minorVersion, int buildNumber, int revision)
        {
            Prefix = prefix ?? string.Empty;
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
            BuildNumber = buildNumber;
            Revision = revision;
        }

        public string Prefix { get; set; }

        public int MajorVersion { get; set; }

        public int MinorVersion { get; set; }

        public int BuildNumber { get; set; }

        public int Revision { get; set; }

        /// <summary>Reads the version reply in returnValue[0] (see iAnalyzer.CSTVersionToiVersion); false when it is empty.</summary>
        public static bool Parse(string[] returnValue, out iVersion result)
        {
            result = new iVersion();
            if (returnValue == null || returnValue.Length == 0 || string.IsNullOrEmpty(returnValue[0]))
                return false;
            result = iAnalyzer.CSTVersionToiVersion(returnValue[0]);
            return true;
        }

        /// <summary>Orders by the version numbers (major, minor, build, revision); the prefix is not compared.</summary>
        private static int Compare(iVersion a, iVersion b)
        {
            int[] x = { a.MajorVersion, a.MinorVersion, a.BuildNumber, a.Revision };
            int[] y = { b.MajorVersion, b.MinorVersion, b.BuildNumber, b.Revision };
            for (int i = 0; i < x.Length; i++)
            {
                if (x[i] != y[i])
                    return x[i].CompareTo(y[i]);
            }
            return 0;
        }

        public static bool operator <(iVersion a, iVersion b)
        {
            return Compare(a, b) < 0;
        }

        public static bool operator >(iVersion a, iVersion b)
        {
            return Compare(a, b) > 0;
        }

        public static bool operator <=(iVersion a, iVersion b)
        {
            return Compare(a, b) <= 0;
        }

        public static bool operator >=(iVersion a, iVersion b)
        {
            return Compare(a, b) >= 0;
        }

        public override string ToString()
        {
            return string.Format("{0} V{1}.{2}.{3}.{4}", Prefix, MajorVersion, MinorVersion, BuildNumber, Revision).Trim();
        }
    }
}
