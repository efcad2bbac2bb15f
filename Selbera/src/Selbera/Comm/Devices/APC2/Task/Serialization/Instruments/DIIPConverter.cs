/*
 * Holds a pressure instrument record with no fields beyond DIPressureInstrument. Unlike the
 * barometer classes, which fix the pressure type to A, it takes the pressure type from the caller
 * and forwards it unchanged.
 */
using System;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Search;
using Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction;
using Selbera.Comm.Devices.APC2.Task.Serialization.Error;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 信号压力转换器
    /// </summary>
    [ProtoContract]
    public class DIIPConverter : DIPressureInstrument
    {
        /// <summary>
        /// protobuf-net calls this constructor when it rebuilds the object; the inherited fields
        /// are then filled from the stored data.
        /// </summary>
        public DIIPConverter()
            : base()
        {
        }

        /// <summary>
        /// pType is forwarded as the last base argument after the 19 shared values, in the same
        /// position the gauge classes use.
        /// </summary>
        public DIIPConverter(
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
            DIPressureType pType)
            : base(id, name, sn, note, owner, location, model, creationFlag, category, input, output, xferFunction, error, testInfo, groupID, resultCount, searchKey, createTime, updateTime, pType)
        {
        }
    }
}
