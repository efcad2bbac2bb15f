/*
 * Builds ConST text requests. Compose joins the prefix, address, read/write mark, command and
 * arguments with colons. The constructors then pass that text, with the postfix and encoding, to
 * iTextCommand, which turns it into the bytes sent.
 */
using System;
using System.Text;

namespace Selbera.Comm.Commander.ConST
{
    public enum RWMark
    {
        Read,
        Write,
        Modify,
        R = Read,
        W = Write,
        WRITE = Write
    }

    /// <summary>
    /// A ConST text request "&lt;prefix&gt;&lt;address&gt;:&lt;R|W&gt;:&lt;CMD&gt;[:arg1:arg2...]" followed by the postfix
    /// characters. Write and Modify both send "W". The reply is "&lt;address&gt;:F:&lt;CMD&gt;:&lt;data&gt;".
    /// </summary>
    public class iConSTCommand : iTextCommand
    {
        public iConSTCommand(string prefix, int address, RWMark mark, string command, char[] postfix, Encoding encoding)
            : this(prefix, address, mark, command, postfix, encoding, null)
        {
        }

        public iConSTCommand(string prefix, int address, RWMark mark, string command, char[] postfix, Encoding encoding, string[] args)
            : base(Compose(prefix, address, mark, command, args), postfix, encoding)
        {
        }

        public static string Compose(string prefix, int address, RWMark mark, string command, string[] args)
        {
            StringBuilder text = new StringBuilder();
            // Every mark except Read, Modify included, gives "W", and the address is written in
            // plain decimal. Example: prefix "#", address 12, Write, command "VER" and args {"2"}
            // give "#12:W:VER:2".
            text.Append(prefix).Append(address).Append(':').Append(mark == RWMark.Read ? "R" : "W").Append(':').Append(command);
            if (args != null)
                foreach (string arg in args)
                    text.Append(':').Append(arg);
            return text.ToString();
        }
    }
}
