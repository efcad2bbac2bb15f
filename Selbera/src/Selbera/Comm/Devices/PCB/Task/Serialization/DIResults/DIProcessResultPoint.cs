/*
 * Stores one process result point, nested under tag 601 of DIResultPoint. It holds an input and an
 * output value with their decimal counts, a reading count, and arrays of process values for the
 * input and up to three outputs, each paired with a decimals array. It can also link to a second
 * point of the same type. Members use tags 1 to 5 and 10 to 18, which are separate from the base's
 * tags 1 to 3 because protobuf-net nests subtype fields in their own message.
 */
using System;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIResults
{
    [global::ProtoBuf.ProtoContract]
    public class DIProcessResultPoint : DIResultPoint
    {
        /// <summary>
        /// InputValue and OutputValue start as NaN rather than 0, so a point whose value was never
        /// set can be told apart from a real zero. Any comparison with NaN is false, so a test for
        /// an unset value needs double.IsNaN.
        /// </summary>
        private double _InputValue = double.NaN;
        private double _OutputValue = double.NaN;
        private int _ReadingCount;

        private int _InputDecimals;
        private int _OutputDecimals;
        /// <summary>
        /// Each value array is both a public field and a property over the same storage and starts
        /// null. Its decimals array sits under the next tag, and nothing here keeps the two lengths
        /// equal.
        /// </summary>
        public double[] _InputProcessValues = null;
        private int[] _InputProccessDecimals = null;
        public double[] _OutputProcessValues = null;
        private int[] _OutputProccessDecimals = null;
        public double[] _SecondOutputProcessValues = null;
        private int[] _SecondOutputProccessDecimals = null;
        public double[] _ThirdOutputProcessValues = null;
        private int[] _ThirdOutputProccessDecimals = null;

        /// <summary>
        /// SecondlyResultPoint is written as a full nested message, so each link in the chain is
        /// serialized in turn and the chain must end with a null reference.
        /// </summary>
        private DIProcessResultPoint _SecondlyResultPoint = null;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public Int32 ReadingCount
        {
            get { return _ReadingCount; }
            set { _ReadingCount = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public Double InputValue
        {
            get { return _InputValue; }
            set { _InputValue = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
        public Int32 InputDecimals
        {
            get { return _InputDecimals; }
            set { _InputDecimals = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
        public Double OutputValue
        {
            get { return _OutputValue; }
            set { _OutputValue = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true)]
        public Int32 OutputDecimals
        {
            get { return _OutputDecimals; }
            set { _OutputDecimals = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = true)]
        public Double[] InputProcessValues
        {
            get { return _InputProcessValues; }
            set { _InputProcessValues = value; }
        }

        [global::ProtoBuf.ProtoMember(11, IsRequired = true)]
        public Int32[] InputProccessDecimals
        {
            get { return _InputProccessDecimals; }
            set { _InputProccessDecimals = value; }
        }

        [global::ProtoBuf.ProtoMember(12, IsRequired = true)]
        public Double[] OutputProcessValues
        {
            get { return _OutputProcessValues; }
            set { _OutputProcessValues = value; }
        }

        [global::ProtoBuf.ProtoMember(13, IsRequired = true)]
        public Int32[] OutputProccessDecimals
        {
            get { return _OutputProccessDecimals; }
            set { _OutputProccessDecimals = value; }
        }

        [global::ProtoBuf.ProtoMember(14, IsRequired = true)]
        public Double[] SecondOutputProcessValues
        {
            get { return _SecondOutputProcessValues; }
            set { _SecondOutputProcessValues = value; }
        }

        [global::ProtoBuf.ProtoMember(15, IsRequired = true)]
        public Int32[] SecondOutputProccessDecimals
        {
            get { return _SecondOutputProccessDecimals; }
            set { _SecondOutputProccessDecimals = value; }
        }

        [global::ProtoBuf.ProtoMember(16, IsRequired = true)]
        public Double[] ThirdOutputProcessValues
        {
            get { return _ThirdOutputProcessValues; }
            set { _ThirdOutputProcessValues = value; }
        }

        [global::ProtoBuf.ProtoMember(17, IsRequired = true)]
        public Int32[] ThirdOutputProccessDecimals
        {
            get { return _ThirdOutputProccessDecimals; }
            set { _ThirdOutputProccessDecimals = value; }
        }

        [global::ProtoBuf.ProtoMember(18, IsRequired = true)]
        public DIProcessResultPoint SecondlyResultPoint
        {
            get { return _SecondlyResultPoint; }
            set { _SecondlyResultPoint = value; }
        }

    }
}
