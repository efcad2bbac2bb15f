/*
 * Holds a mercurial barometer record: the shared instrument and pressure fields plus an integer
 * Resolution. Its full constructor forwards all shared values to DIPressureInstrument, always with
 * DIPressureType.A, and then stores the resolution.
 */
using System;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction;
using Selbera.Comm.Devices.APC2.Task.Serialization.Error;
using Selbera.Comm.Devices.APC2.Task.Serialization.Search;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 福丁气压计
    /// </summary>
    [ProtoContract]
    public class DIMercuialBarometer : DIPressureInstrument
    {
        /// <summary>
        /// Resolution is field 1 within this subtype's own block, so its number is independent of
        /// the base classes' numbers.
        /// </summary>
        private int _resolution = default(int);
        /// <summary>
        /// 读数精度
        /// </summary>
        [ProtoMember(1)]
        public int Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }

        /// <summary>
        /// Needed by protobuf-net to create the instance before it reads the stored fields into it.
        /// </summary>
        public DIMercuialBarometer()
            : base()
        { }

        /// <summary>
        /// No pressure-type parameter exists here, so instances built through this constructor
        /// always carry type A.
        /// </summary>
        public DIMercuialBarometer(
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
            int resolution)
            : base(id, name, sn, note, owner, location, model, creationFlag, category, input, output, xferFunction, error, testInfo, groupID, resultCount, searchKey, createTime, updateTime, DIPressureType.A)
        {
            this.Resolution = resolution;
        }
    }
}
