/*
 * Holds a digital pressure gauge record: the shared instrument and pressure fields plus an integer
 * Decimals. It has two full constructors. The shorter one chains into the longer with decimals set
 * to 0, so the only difference is whether the caller states the count. The pressure type always
 * comes from the caller.
 */
using System;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Error;
using Selbera.Comm.Devices.APC2.Task.Serialization.Search;
using Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 数字压力表
    /// </summary>
    [ProtoContract]
    public class DIPressureDigitalGauge : DIPressureInstrument
    {
        /// <summary>
        /// IsRequired makes protobuf-net write Decimals even when it is 0, so stored data always
        /// carries this field.
        /// </summary>
        private int _Decimals = 0;
        /// <summary>
        /// 小数点后位数
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int Decimals
        {
            get { return _Decimals; }
            set { _Decimals = value; }
        }


        /// <summary>
        /// Used by protobuf-net during deserialization; Decimals stays 0 until the stored value is
        /// read.
        /// </summary>
        public DIPressureDigitalGauge()
            : base()
        {
        }

        /// <summary>
        /// Calling this with any pType gives the same object as the longer constructor with the
        /// same values and decimals 0.
        /// </summary>
        public DIPressureDigitalGauge(
            Guid id,
            string name,
            string sn,
            string note,
            string owner,
            string location,
            string model,
            CreationFlag creationFlag,
            InstrumentCategory category,
            DITRange input,
            DITRange output,
            DIXferFunction xferFunction,
            DITError error,
            DITTestInfo testInfo,
            Guid groupID,
            int resultCount,
            DITaskFuzzySearchKey searchKey,
            DateTime createTime,
            DateTime updateTime,
            DIPressureType pType
            )
            : this(id, name, sn, note, owner, location, model, creationFlag, category, input, output, xferFunction, error, testInfo, groupID, resultCount, searchKey, createTime, updateTime, pType, 0)
        { }

        /// <summary>
        /// Decimals is assigned after the base constructor has stored the shared fields; it is not
        /// range-checked, so a negative count is kept as given.
        /// </summary>
        public DIPressureDigitalGauge(
            Guid id,
            string name,
            string sn,
            string note,
            string owner,
            string location,
            string model,
            CreationFlag creationFlag,
            InstrumentCategory category,
            DITRange input,
            DITRange output,
            DIXferFunction xferFunction,
            DITError error,
            DITTestInfo testInfo,
            Guid groupID,
            int resultCount,
            DITaskFuzzySearchKey searchKey,
            DateTime createTime,
            DateTime updateTime,
            DIPressureType pType,
            int decimals)
            : base(id, name, sn, note, owner, location, model, creationFlag, category, input, output, xferFunction, error, testInfo, groupID, resultCount, searchKey, createTime, updateTime, pType)
        {
            this.Decimals = decimals;
        }
    }
}
