using System;

namespace Selbera.Comm.Commander
{
    /// <summary>
    /// An error code of an exchange: the framework's own faults (2xxx transport, 3xxx reply, 4xxx
    /// argument) or the code the instrument reported. Codes compare by value.
    /// </summary>
    public class iErrorCode
    {
        /// <summary>No error.</summary>
        public static readonly iErrorCode Fault0000 = new iErrorCode("0000", "No error");
        /// <summary>No reply within the time-outs.</summary>
        public static readonly iErrorCode Fault2001 = new iErrorCode("2001", "No response");
        /// <summary>The transport could not be opened.</summary>
        public static readonly iErrorCode Fault2002 = new iErrorCode("2002", "Connection failed");
        /// <summary>The reply was cut short.</summary>
        public static readonly iErrorCode Fault2003 = new iErrorCode("2003", "Incomplete response");
        /// <summary>Sending failed.</summary>
        public static readonly iErrorCode Fault2005 = new iErrorCode("2005", "Send failed");
        /// <summary>The exchange failed with an exception.</summary>
        public static readonly iErrorCode Fault2011 = new iErrorCode("2011", "Communication exception");
        /// <summary>The reply could not be parsed.</summary>
        public static readonly iErrorCode Fault3001 = new iErrorCode("3001", "Response parse error");
        /// <summary>The reply was not the one expected.</summary>
        public static readonly iErrorCode Fault3002 = new iErrorCode("3002", "Wrong response");
        /// <summary>The check of the reply failed.</summary>
        public static readonly iErrorCode Fault3003 = new iErrorCode("3003", "Response check failed");
        /// <summary>The reply's checksum was wrong.</summary>
        public static readonly iErrorCode Fault3004 = new iErrorCode("3004", "Checksum error");
        /// <summary>A bad argument.</summary>
        public static readonly iErrorCode Fault4000 = new iErrorCode("4000", "Invalid argument");
        /// <summary>The instrument does not support the function.</summary>
        public static readonly iErrorCode Fault5000 = new iErrorCode("5000", "Not supported");
        /// <summary>An unexpected failure.</summary>
        public static readonly iErrorCode Fault6000 = new iErrorCode("6000", "Unknown error");
        public static readonly iErrorCode None = Fault0000;
        public static readonly iErrorCode Empty = new iErrorCode();

        public iErrorCode()
            : this(string.Empty, string.Empty)
        {
        }

        public iErrorCode(string code)
            : this(code, string.Empty)
        {
        }

        public iErrorCode(string code, string description)
        {
            Code = code ?? string.Empty;
            Description = description ?? string.Empty;
        }

        public string Code { get; private set; }
        public string Description { get; private set; }

        public bool IsEmpty()
        {
            return Code.Length == 0;
        }

        public static bool operator ==(iErrorCode a, iErrorCode b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            return a.Code == b.Code;
        }

        public static bool operator !=(iErrorCode a, iErrorCode b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as iErrorCode);
        }

        public override int GetHashCode()
        {
            return Code.GetHashCode();
        }

        public override string ToString()
        {
            return Description.Length == 0 ? Code : Code + ": " + Description;
        }
    }
}
