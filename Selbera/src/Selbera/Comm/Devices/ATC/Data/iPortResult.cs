using System.Collections.Generic;
using System.Linq;

namespace Selbera.Comm.Devices.ATC.Data
{
    /// <summary>
    /// A text reply as the ATC parsers read it: one item per comma-separated field of the reply lines.
    /// </summary>
    public class iPortResult
    {
        public iPortResult(string[] returnValue)
        {
            Content = returnValue.SelectMany(line => line.Split(',')).Select(field => new iData(field)).ToList();
        }

        public List<iData> Content { get; private set; }
    }

    /// <summary>
    /// One field of a reply: Data is the text as it came, Content without the quotes of a SCPI string.
    /// </summary>
    public class iData
    {
        public iData(string data)
        {
            Data = data;
            Content = data.Trim().Trim('"');
        }

        public string Data { get; private set; }
        public string Content { get; private set; }
    }
}
