/*
 * Holds an instrument record that adds no fields of its own. It derives straight from DIInstrument
 * rather than DIPressureInstrument, so it has no pressure type, and it is stored under include tag
 * 101 of DIInstrument.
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
    /// The contract attribute is still needed with no members, so that protobuf-net can write and
    /// read this subtype through its include tag.
    /// </summary>
    [ProtoContract]
    public class DIIIConverter : DIInstrument
    {
        public DIIIConverter()
            : base()
        { }

        /// <summary>
        /// All 19 values pass to the base constructor in the same order; nothing is checked or
        /// changed here.
        /// </summary>
        public DIIIConverter(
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
            DateTime updateTime
            )
            : base(id, name, sn, note, owner, location, model, creationFlag, category, input, output, xferFunction, error, testInfo, groupID, resultCount, searchKey, createTime, updateTime)
        { }
    }
}
