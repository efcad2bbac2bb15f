/*
 * Describes a stored pressure gauge with electric contacts as a protobuf-net contract, adding an
 * array of contact points and a scale division to the fields inherited from DIPressureInstrument.
 * Tags 1 and 2 belong to this subtype's own contract level, so they do not collide with the base
 * class tags.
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
    /// 带电接点压力表
    /// </summary>
    [ProtoContract]
    public class DIPressureContactGauge : DIPressureInstrument
    {
        private DIElectricContactPoint[] _contactPoints = null;
        /// <summary>
        /// OverwriteList replaces an existing array on read instead of appending to it. A null
        /// array is simply left unset.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        public DIElectricContactPoint[] ContactPoints
        {
            get { return _contactPoints; }
            set { _contactPoints = value; }
        }

        /// <summary>
        /// Zero is what a record read without this member, or built through the parameterless path,
        /// ends up with.
        /// </summary>
        private double _scaleDivision = 0;
        [ProtoMember(2)]
        public double ScaleDivision
        {
            get { return _scaleDivision; }
            set { _scaleDivision = value; }
        }

        /// <summary>
        /// Needed by protobuf-net; ContactPoints stays null and ScaleDivision zero until stored
        /// values are applied.
        /// </summary>
        public DIPressureContactGauge()
            : base()
        {
        }

        /// <summary>
        /// Passes the first twenty arguments, including pType, unchanged to the base constructor
        /// and keeps only the last two here.
        /// </summary>
        public DIPressureContactGauge(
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
            DIElectricContactPoint[] contactPoints,
            double scaleDivision)
            : base(id, name, sn, note, owner, location, model, creationFlag, category, input, output, xferFunction, error, testInfo, groupID, resultCount, searchKey, createTime, updateTime, pType)
        {
            this.ScaleDivision = scaleDivision;
            // The caller's array reference is stored itself, so later changes to its elements show
            // through this instance.
            this.ContactPoints = contactPoints;
        }
    }
}
