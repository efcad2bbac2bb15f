using System;
using System.Text;

namespace Selbera.Comm.Commander
{
    /// <summary>
    /// The bytes one request puts on the wire.
    /// </summary>
    public class iCommand
    {
        public iCommand()
        {
        }

        public iCommand(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; protected set; }
    }

    public class iBinaryCommand : iCommand
    {
        public iBinaryCommand(byte[] data)
            : base(data)
        {
        }
    }

    /// <summary>
    /// A text request: the text, then the postfix characters, in the given encoding.
    /// </summary>
    public class iTextCommand : iCommand
    {
        public iTextCommand(string text, char[] postfix, Encoding encoding)
        {
            Text = text;
            Data = encoding.GetBytes(text + (postfix == null ? string.Empty : new string(postfix)));
        }

        public string Text { get; private set; }
    }
}
