/*
 * Holds a dial pressure gauge record: the shared instrument and pressure fields plus a double
 * ScaleDivision. The pressure type comes from the caller, so the same class can describe gauges of
 * different pressure types.
 */
using System;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Error;
using Selbera.Comm.Devices.APC2.Task.Serialization.Search;
using Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction;
using Selbera.Comm.Devices.APC2.Task.Types;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 指针式压力表
    /// </summary>
    [ProtoContract]
    public class DIPressureDialGauge : DIPressureInstrument
    {
        /// <summary>
        /// ScaleDivision is field 1 of this subtype's level and is not IsRequired, so a value of 0
        /// is not written and reads back as 0 from this initializer.
        /// </summary>
        private double _scaleDivision = 0;
        /// <summary>
        /// 刻度分度值
        /// </summary>
        [ProtoMember(1)]
        public double ScaleDivision
        {
            get { return _scaleDivision; }
            set { _scaleDivision = value; }
        }

        /// <summary>
        /// protobuf-net calls this constructor when rebuilding the object from stored data.
        /// </summary>
        public DIPressureDialGauge()
            : base()
        {
        }

        /// <summary>
        /// scaleDivision comes after pType; both the pressure type and the scale value are stored
        /// without any range check.
        /// </summary>
        public DIPressureDialGauge(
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
            double scaleDivision
            )
            : base(id, name, sn, note, owner, location, model, creationFlag, category, input, output, xferFunction, error, testInfo, groupID, resultCount, searchKey, createTime, updateTime, pType)
        {
            this.ScaleDivision = scaleDivision;
        }
    }
}
