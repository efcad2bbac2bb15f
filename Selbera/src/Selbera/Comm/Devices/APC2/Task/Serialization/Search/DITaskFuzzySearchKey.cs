/*
 * Holds the text fields of an instrument together with a dictionary of string keys to integers, as
 * a protobuf-net contract. ToString joins the non-empty text fields and then the dictionary keys
 * into one string, each piece followed by a non-breaking space.
 */
using System.Collections.Generic;
using System.Text;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Search
{
    [ProtoContract]
    public class DITaskFuzzySearchKey
    {
        private string _name;
        [ProtoMember(1)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _SN;
        [ProtoMember(2)]
        public string SN
        {
            get { return _SN; }
            set { _SN = value; }
        }

        private string _owner;
        [ProtoMember(3)]
        public string Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        private string _location;
        [ProtoMember(4)]
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        private string _note;
        [ProtoMember(5)]
        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }

        /// <summary>
        /// OverwriteList makes protobuf-net replace, rather than add to, any dictionary already
        /// present when it deserializes.
        /// </summary>
        private Dictionary<string, int> _operatorDic = null;
        [ProtoMember(6, IsRequired = true, OverwriteList = true)]
        public Dictionary<string, int> OperatorDic
        {
            get { return _operatorDic; }
            set { _operatorDic = value; }
        }

        /// <summary>
        /// Leaves OperatorDic null, while the five-argument constructor creates an empty
        /// dictionary; ToString handles both.
        /// </summary>
        public DITaskFuzzySearchKey() { }
        public DITaskFuzzySearchKey(
            string name,
            string sn,
            string owner,
            string location,
            string note
            )
        {
            this.Name = name;
            this.SN = sn;
            this.Owner = owner;
            this.Location = location;
            this.Note = note;
            this.OperatorDic = new Dictionary<string, int>();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(this.Name)) sb.AppendFormat("{0}\u00A0", this.Name);
            if (!string.IsNullOrEmpty(this.SN)) sb.AppendFormat("{0}\u00A0", this.SN);
            if (!string.IsNullOrEmpty(this.Owner)) sb.AppendFormat("{0}\u00A0", this.Owner);
            if (!string.IsNullOrEmpty(this.Location)) sb.AppendFormat("{0}\u00A0", this.Location);
            if (!string.IsNullOrEmpty(this.Note)) sb.AppendFormat("{0}\u00A0", this.Note);
            if (this.OperatorDic != null && this.OperatorDic.Keys != null && this.OperatorDic.Keys.Count > 0)
            {
                foreach (string s in this.OperatorDic.Keys)
                    sb.AppendFormat("{0}\u00A0", s);
            }
            return sb.ToString();
        }
    }
}
