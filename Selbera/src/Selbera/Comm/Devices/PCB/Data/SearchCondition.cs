/*
 * Holds the criteria for a sensor search: a search-all flag, sensor types, a read-only filter,
 * free-text terms, a temperature range, and calibration and next-calibration date ranges.
 * Serialize turns them into protobuf-net bytes, a Base64 string and a CRC-16/MODBUS checksum. Each
 * bound or filter has its own Enable flag beside it, and each temperature bound has its own
 * comparison operator. Setting SensorString also splits it into Likestrings. Nothing in the class
 * evaluates the criteria; it only stores and serializes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using System.Xml.Serialization;
using System.IO;
using Selbera.Comm.Commander;

namespace Selbera.Comm.Devices.PCB.Data
{
    [ProtoContract]
    public class SearchCondition
    {
        private bool _SearchAll;
        /// <summary>
        /// IsRequired makes protobuf-net write the flag even when it is false, so the field is
        /// present in every serialized condition.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public bool SearchAll
        {
            get { return _SearchAll; }
            set { _SearchAll = value; }
        }

        /// <summary>
        /// Starts as an empty list, so Types is not null unless a caller assigns null.
        /// </summary>
        private List<SensorType> _Type = new List<SensorType>();
        [ProtoMember(2)]
        public List<SensorType> Types
        {
            get { return _Type; }
            set { _Type = value; }
        }


        private bool _isReadOnly;
        [ProtoMember(3)]
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }

        private string _sensorString;
        [ProtoMember(4)]
        public string SensorString
        {
            get { return _sensorString; }
            // Splitting happens on the ASCII comma, the full-width comma and the space, without
            // dropping empty entries, so "PT100, SPRT" gives "PT100", "" and "SPRT". Assigning
            // null stores null but leaves the previous Likestrings untouched. Because Likestrings
            // has its own setter and tag 5, the two properties can disagree.
            set
            {
                _sensorString = value;
                if (_sensorString != null)
                {
                    // the value contains the serach string
                    likestrings = _sensorString.Split(new char[] { ',', '，', ' ' });
                }
            }
        }

        /// <summary>
        /// the string for search 
        /// search sensor contains any search string in likestring
        /// </summary>
        private string[] likestrings;

        [ProtoMember(5)]
        public string[] Likestrings
        {
            get { return likestrings; }
            set { likestrings = value; }
        }


        private bool isReadOnlyEnable;
        [ProtoMember(6)]
        public bool IsReadOnlyEnable
        {
            get { return isReadOnlyEnable; }
            set { isReadOnlyEnable = value; }
        }


        private bool _TminEnable = false;
        [ProtoMember(7)]
        public bool TminEnable
        {
            get { return _TminEnable; }
            set { _TminEnable = value; }
        }

        private bool _TmaxEnable = false;
        [ProtoMember(8)]
        public bool TmaxEnable
        {
            get { return _TmaxEnable; }
            set { _TmaxEnable = value; }
        }

        /// <summary>
        /// Unlike Tmax, which is a double, Tmin is a float, so it keeps only float precision.
        /// </summary>
        private float _Tmin;
        [ProtoMember(9)]
        public float Tmin
        {
            get { return _Tmin; }
            set { _Tmin = value; }
        }
        private double _Tmax;
        [ProtoMember(10)]
        public double Tmax
        {
            get { return _Tmax; }
            set { _Tmax = value; }
        }

        /// <summary>
        /// TminAs starts as GreaterOrEqual and TmaxAs as LessOrEqual. IsRequired makes protobuf-net
        /// write each one even when it equals the type default, so a deserialized condition gets
        /// the sender's operator instead of keeping the initializer value.
        /// </summary>
        private MathCompare _TminAs = MathCompare.GreaterOrEqual;
        [ProtoMember(11, IsRequired = true)]
        public MathCompare TminAs
        {
            get { return _TminAs; }
            set { _TminAs = value; }
        }

        private MathCompare _TmaxAs = MathCompare.LessOrEqual;
        [ProtoMember(12, IsRequired = true)]
        public MathCompare TmaxAs
        {
            get { return _TmaxAs; }
            set { _TmaxAs = value; }
        }

        private bool _CalibrateDateStartEnable;
        [ProtoMember(13)]
        public bool CalibrateDateStartEnable
        {
            get { return _CalibrateDateStartEnable; } 
            set { _CalibrateDateStartEnable = value; }
        }

        private DateTime _calibrateDateStart;
        [ProtoMember(14)]
        public DateTime CalibrateDateStart
        {
            get { return _calibrateDateStart; }
            set { _calibrateDateStart = value; }
        }


        private bool _CalibrateDateEndEnable;
        [ProtoMember(15)]
        public bool CalibrateDateEndEnable
        {
            get { return _CalibrateDateEndEnable; }
            set { _CalibrateDateEndEnable = value; }
        }

        private DateTime _calibrateDateEnd;
        [ProtoMember(16)]
        public DateTime CalibrateDateEnd
        {
            get { return _calibrateDateEnd; }
            set { _calibrateDateEnd = value; }
        }

        private bool _NextCalDateStartEnable;
        [ProtoMember(17)]
        public bool NextCalDateStartEnable
        {
            get { return _NextCalDateStartEnable; }
            set { _NextCalDateStartEnable = value; }
        }

        private DateTime _nextCalDateStart;
        [ProtoMember(18)]
        public DateTime NextCalDateStart
        {
            get { return _nextCalDateStart; }
            set { _nextCalDateStart = value; }
        }


        private bool _NextCalDateEndEnable;
        [ProtoMember(19)]
        public bool NextCalDateEndEnable
        {
            get { return _NextCalDateEndEnable; }
            set { _NextCalDateEndEnable = value; }
        }

        private DateTime _nextCalDateEnd;
        [ProtoMember(20)]
        public DateTime NextCalDateEnd
        {
            get { return _nextCalDateEnd; }
            set { _nextCalDateEnd = value; }
        }

        /// <summary>
        /// Serialize search condition
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="dataStr">base64 string value</param>
        /// <param name="crc"></param>
        /// <returns></returns>
        public static byte[] Serialize(SearchCondition condition,out string dataStr,out ushort crc)
        {
            // Serializes the whole condition into a MemoryStream, rewinds it and copies every byte
            // into an array. The same bytes are then Base64-encoded into dataStr and also summed
            // by a CRCEntity set to CRC16MODBUS, whose result is narrowed to ushort for crc. The
            // returned array is the exact protobuf payload that those two outputs describe.
            MemoryStream ms = new MemoryStream();
            Serializer.Serialize(ms, condition);
            ms.Position = 0;
            var data = new byte[ms.Length];
            ms.Read(data, 0,data.Length);
            dataStr = Convert.ToBase64String(data);
            CRCEntity entity = new CRCEntity(CRCCoding.CRC16MODBUS);
            crc = (ushort)entity.Sum(data);
            ms.Close(); ms.Dispose();
            return data;
        }
    }
}
