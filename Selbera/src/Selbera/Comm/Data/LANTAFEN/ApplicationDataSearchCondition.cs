/*
 * Defines a protobuf-net search filter for stored application data and converts it to and from
 * bytes. Each Is...Enable flag sits beside the values it names: time span with StartTime and
 * EndTime, latest count, test name, operator, and before or after a point in time.
 * SensorSearchCondition extends the filter with sensor-type fields. SerializeSearchCondition
 * returns the raw bytes plus a Base64 copy, and DeserializeSearchCondition turns bytes back into a
 * condition, reporting a failed parse as null.
 */
using ProtoBuf;
using System;
using System.IO;
using Selbera.Comm.Core;

namespace Selbera.Comm.Data.LANTAFEN
{
    [ProtoContract]
    [ProtoInclude(14, typeof(SensorSearchCondition))]
    public class ApplicationDataSearchCondition : DIClassName
    {
        public ApplicationDataSearchCondition()
        {
            ClassName = "ApplicationDataSearchCondition";
        }

        [ProtoMember(1)]
        public bool IsSearchAll
        {
            get;
            set;
        }

        [ProtoMember(2)]
        public bool IsSearchTimeSpanEnable
        {
            get;
            set;
        }

        [ProtoMember(3)]
        public DateTime StartTime
        {
            get;
            set;
        }

        [ProtoMember(4)]
        public DateTime EndTime
        {
            get;
            set;
        }

        [ProtoMember(5)]
        public bool IsSearchLastestEnable
        {
            get;
            set;
        }

        [ProtoMember(6)]
        public int LastestCount
        {
            get;
            set;
        }

        [ProtoMember(7)]
        public bool IsSearchTestNameEnable
        {
            get;
            set;
        }

        [ProtoMember(8)]
        public string SearchingTestName
        {
            get;
            set;
        }


        [ProtoMember(9)]
        public bool IsSearchOperatorEnable
        {
            get;
            set;
        }

        [ProtoMember(10)]
        public string SearchingOperator
        {
            get;
            set;
        }

        [ProtoMember(11)]
        public bool IsSearchAfterPointOfTimeEnable
        {
            get;
            set;
        }

        [ProtoMember(12)]
        public bool IsSearchBeforePointOfTimeEnable
        {
            get;
            set;
        }

        [ProtoMember(13)]
        public DateTime PointOfTime
        {
            get;
            set;
        }

        /// <summary>
        /// Because of the ProtoInclude, bytes written from a SensorSearchCondition come back as
        /// that subtype, reachable by a cast. A null array throws from the MemoryStream constructor
        /// before the try, while any exception raised during parsing is swallowed and yields null.
        /// </summary>
        public static ApplicationDataSearchCondition DeserializeSearchCondition(byte[] setting)
        {
            using (Stream stream = new MemoryStream(setting))
            {
                ApplicationDataSearchCondition result = null;
                try
                {
                    result = ProtoBuf.Serializer.Deserialize(typeof(ApplicationDataSearchCondition), stream) as ApplicationDataSearchCondition;
                }
                catch (Exception)
                {

                }
                return result;
            }
        }

        public static byte[] SerializeSearchCondition(ApplicationDataSearchCondition sresCondition, out string dataStr)
        {
            MemoryStream ms = new MemoryStream();

            ProtoBuf.Serializer.Serialize<ApplicationDataSearchCondition>(ms, sresCondition);

            // Rewinds after writing so the Read below copies the buffer from its first byte;
            // without it Read would start at the end and copy nothing.
            ms.Position = 0;
            byte[] data = new byte[ms.Length];
            ms.Read(data, 0, data.Length);
            dataStr = Convert.ToBase64String(data);
            ms.Close(); ms.Dispose();
            return data;
        }

    }
}
