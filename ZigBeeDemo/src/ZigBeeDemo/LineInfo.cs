/*
 * Pairs a WPF Line with the MAC of the node where the line starts. A child node's incoming line
 * can then be checked against a new parent MAC.
 */
using System.Windows.Shapes;

namespace ZigBeeDemo
{
    public class LineInfo
    {
        private Line _line;
        private string _parentNodeMAC;

        public Line Line
        {
            get { return _line; }
            set { _line = value; }
        }

        public string ParentNodeMAC
        {
            get { return _parentNodeMAC; }
            set { _parentNodeMAC = value; }
        }

        public LineInfo(Line line, string parentNodeMAC)
        {
            this.Line = line;            
            this.ParentNodeMAC = parentNodeMAC;
        }
    }
}
