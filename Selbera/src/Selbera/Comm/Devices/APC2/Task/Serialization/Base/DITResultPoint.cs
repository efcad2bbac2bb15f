/*
 * Defines the result points that record what was read at each test point. The abstract
 * DITResultPoint adds to DITPoint which repeat, which stroke direction and which step within that
 * stroke a point belongs to, and its ProtoInclude tags 601 and 602 let a stored point come back as
 * a process or a contact point. DITResultProcessPoint holds the reading count and, for the input,
 * the output and the second output, a single value with its decimal count plus per-reading value
 * arrays with matching decimal-count arrays.
 */
using System;
using ProtoBuf;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    [ProtoContract]
    [ProtoInclude(601, typeof(DITResultProcessPoint))]
    [ProtoInclude(602, typeof(DITResultContactPoint))]
    public abstract class DITResultPoint : DITPoint
    {
        
        /// <summary>
        /// Member numbers 1 to 3 belong to this class's own level, separate from DITPoint's
        /// members, and the subtype tags 601 and 602 must stay clear of them.
        /// </summary>
        private int _repeatIndex;

        [ProtoMember(1)]
        public int RepeatIndex
        {
            get { return _repeatIndex; }
            set { _repeatIndex = value; }
        }
        private ProcessDirection _processDirection;

        [ProtoMember(2)]
        public ProcessDirection ProcessDirection
        {
            get { return _processDirection; }
            set { _processDirection = value; }
        }
        private int _processIndex;


        [ProtoMember(3)]
        public int ProcessIndex
        {
            get { return _processIndex; }
            set { _processIndex = value; }
        }
    }

    [ProtoContract]
    public class DITResultProcessPoint : DITResultPoint
    {
        /// <summary>
        /// IsRequired makes protobuf-net write each scalar here even when it is 0, so a zero
        /// reading or a zero decimal count is stored explicitly rather than left out.
        /// </summary>
        private int _readingCount;
        [ProtoMember(1, IsRequired = true)]
        public int ReadingCount
        {
            get { return _readingCount; }
            set { _readingCount = value; }
        }
        private double _inputValue;
        [ProtoMember(2, IsRequired = true)]
        public double InputValue
        {
            get { return _inputValue; }
            set { _inputValue = value; }
        }
        private int _inputValueDecimals;
        [ProtoMember(3, IsRequired = true)]
        public int InputValueDecimals
        {
            get { return _inputValueDecimals; }
            set { _inputValueDecimals = value; }
        }

        /// <summary>
        /// Starts null; a null array writes nothing and stays null on reading. Nothing here checks
        /// that it has ReadingCount entries or the same length as InputProcessValueDecimals, and
        /// the same goes for the output arrays.
        /// </summary>
        private double[] _inputProcessValue = null;

        [ProtoMember(4, IsRequired = true)]
        public double[] InputProcessValue
        {
            get { return _inputProcessValue; }
            set { _inputProcessValue = value; }
        }
        private Int32[] _inputProcessValueDecimals = null;

        [ProtoMember(5, IsRequired = true)]
        public Int32[] InputProcessValueDecimals
        {
            get { return _inputProcessValueDecimals; }
            set { _inputProcessValueDecimals = value; }
        }
        private double _outputValue;
        [ProtoMember(6, IsRequired = true)]
        public double OutputValue
        {
            get { return _outputValue; }
            set { _outputValue = value; }
        }
        private int _outputValueDecimals;
        [ProtoMember(7, IsRequired = true)]
        public int OutputValueDecimals
        {
            get { return _outputValueDecimals; }
            set { _outputValueDecimals = value; }
        }
        private double[] _outputProcessValue = null;

        [ProtoMember(8, IsRequired = true)]
        public double[] OutputProcessValue
        {
            get { return _outputProcessValue; }
            set { _outputProcessValue = value; }
        }
        private Int32[] _outputProcessValueDecimals = null;

        [ProtoMember(9, IsRequired = true)]
        public Int32[] OutputProcessValueDecimals
        {
            get { return _outputProcessValueDecimals; }
            set { _outputProcessValueDecimals = value; }
        }
        /// <summary>
        /// The second output set repeats the first output set's layout under members 10 to 13.
        /// </summary>
        private double _outputSecondValue;
        [ProtoMember(10, IsRequired = true)]
        public double OutputSecondValue
        {
            get { return _outputSecondValue; }
            set { _outputSecondValue = value; }
        }
        private int _outputSecondValueDecimals;
        [ProtoMember(11, IsRequired = true)]
        public int OutputSecondValueDecimals
        {
            get { return _outputSecondValueDecimals; }
            set { _outputSecondValueDecimals = value; }
        }
        private double[] _outputSecondProcessValue = null;

        [ProtoMember(12, IsRequired = true)]
        public double[] OutputSecondProcessValue
        {
            get { return _outputSecondProcessValue; }
            set { _outputSecondProcessValue = value; }
        }
        private Int32[] _outputSecondProcessValueDecimals = null;

        [ProtoMember(13, IsRequired = true)]
        public Int32[] OutputSecondProcessValueDecimals
        {
            get { return _outputSecondProcessValueDecimals; }
            set { _outputSecondProcessValueDecimals = value; }
        }
    }
}
