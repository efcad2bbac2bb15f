/*
 * Holds filter criteria for stored transducers as a protobuf-net contract: output types, a
 * search-all flag, free-text keywords, and four optional date bounds on calibration and
 * next-calibration dates. Setting AboutString also splits it into Likestrings. The static pair
 * encodes a condition to bytes with a Base64 copy and a CRCEntity checksum, and decodes bytes
 * back, yielding null when parsing fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Core;
using ProtoBuf;
using System.ComponentModel.Design;
using Selbera.Comm.Commander;
using System.IO;


namespace Selbera.Comm.Devices.LANTAFEN
{
    [ProtoContract]
    public class TransSearchCondition
    {
        /// <summary>
        /// Starts as an empty list rather than null, so callers can add types without creating the
        /// list first.
        /// </summary>
        private List<OutputType> _Type = new List<OutputType>();
        private bool _SearchAll = false;
        private String _aboutString;
        private string[] likestrings;
        private bool _CalibrateDateStartEnable;
        private DateTime _calibrateDateStart;
        private bool _CalibrateDateEndEnable;
        private DateTime _calibrateDateEnd;
        private bool _NextCalDateStartEnable;
        private DateTime _nextCalDateStart;
        private bool _NextCalDateEndEnable;
        private DateTime _nextCalDateEnd;



        /// <summary>
        /// IsRequired makes protobuf-net write SearchAll even when it is false.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public bool SearchAll
        {
            get { return _SearchAll; }
            set { _SearchAll = value; }
        }

        [ProtoMember(2)]
        public List<OutputType> Types
        {
            get { return _Type; }
            set { _Type = value; }
        }

        [ProtoMember(4)]
        public String AboutString
        {
            get { return _aboutString; }
            // Splits on ASCII comma, fullwidth comma and space without dropping empty entries, so
            // "a, b" yields "a", "" and "b". Assigning null leaves the previous Likestrings
            // untouched.
            set
            {
                _aboutString = value;
                if (_aboutString != null)
                {
                    likestrings = _aboutString.Split(',', '，', ' ');
                }
            }
        }

        /// <summary>
        /// Also serialized under its own tag and settable directly, so it can hold values other
        /// than a split of AboutString.
        /// </summary>
        [ProtoMember(5)]
        public string[] Likestrings
        {
            get { return likestrings; }
            set { likestrings = value; }
        }

        /// <summary>
        /// Each date bound below is an Enable flag followed by its DateTime, paired on tags 13 to
        /// 20 in that order.
        /// </summary>
        [ProtoMember(13)]
        public bool CalibrateDateStartEnable
        {
            get { return _CalibrateDateStartEnable; }
            set { _CalibrateDateStartEnable = value; }
        }

        [ProtoMember(14)]
        public DateTime CalibrateDateStart
        {
            get { return _calibrateDateStart; }
            set { _calibrateDateStart = value; }
        }

        [ProtoMember(15)]
        public bool CalibrateDateEndEnable
        {
            get { return _CalibrateDateEndEnable; }
            set { _CalibrateDateEndEnable = value; }
        }

        [ProtoMember(16)]
        public DateTime CalibrateDateEnd
        {
            get { return _calibrateDateEnd; }
            set { _calibrateDateEnd = value; }
        }

        [ProtoMember(17)]
        public bool NextCalDateStartEnable
        {
            get { return _NextCalDateStartEnable; }
            set { _NextCalDateStartEnable = value; }
        }

        [ProtoMember(18)]
        public DateTime NextCalDateStart
        {
            get { return _nextCalDateStart; }
            set { _nextCalDateStart = value; }
        }

        [ProtoMember(19)]
        public bool NextCalDateEndEnable
        {
            get { return _NextCalDateEndEnable; }
            set { _NextCalDateEndEnable = value; }
        }

        [ProtoMember(20)]
        public DateTime NextCalDateEnd
        {
            get { return _nextCalDateEnd; }
            set { _nextCalDateEnd = value; }
        }


        /// <summary>
        /// A null array throws from the MemoryStream constructor, and any exception during parsing
        /// is swallowed and gives null. The stream is closed on both paths.
        /// </summary>
        public static TransSearchCondition DeserializeSearchCondition(byte[] data)
        {
            TransSearchCondition result = null;
            Stream stream = new MemoryStream(data);
            Type t = typeof(TransSearchCondition);
            if (t != null)
            {
                try
                {
                    result = ProtoBuf.Serializer.Deserialize(t, stream) as TransSearchCondition;
                }
                catch (Exception)
                {
                }

            }
            stream.Close(); stream.Dispose();
            return result;
        }

        public static byte[] SerializeSearchCondition(TransSearchCondition sensorInfo, out string dataStr, out ushort crc)
        {
            MemoryStream ms = new MemoryStream();
            Serializer.Serialize<TransSearchCondition>(ms, sensorInfo);
            ms.Position = 0;
            byte[] data = new byte[ms.Length];
            ms.Read(data, 0, data.Length);
            dataStr = Convert.ToBase64String(data);
            CRCEntity crcCal = new CRCEntity(CRCCoding.XOR);
            // The checksum is computed over exactly the returned bytes, and dataStr is their
            // Base64 form.
            crc = (ushort)crcCal.Sum(data);
            ms.Close(); ms.Dispose();
            return data;
        }
    }
}
