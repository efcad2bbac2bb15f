/*
 * Abstract base for data models saved with protobuf-net, holding operator, test name, note, start
 * and last-update times and a file GUID as overridable properties. Each derived model must
 * implement GetCsvFromPB to render itself as CSV text.
 */
using ProtoBuf;
using System;

namespace Selbera.Comm.Data.LANTAFEN
{
    [ProtoContract]
    public abstract class PBDataSaveModelBase
    {
        #region Field

        /// <summary>
        /// Both times are stamped with the local clock when the instance is created, so an object
        /// that is never assigned them reports its construction time.
        /// </summary>
        private DateTime startTime = DateTime.Now;
        private DateTime lastUpdateTime = DateTime.Now;
     
        #endregion

        #region Property
        public abstract string GetCsvFromPB();
        public virtual string Operator
        {
            get;
            set;
        }

        public virtual string TestName
        {
            get;
            set;
        }

        public virtual string Note
        {
            get;
            set;
        }

        public virtual DateTime StartTime
        {
            get { return this.startTime; }
            set { this.startTime = value; }
        }


        public virtual DateTime LastUpdateTime
        {
            get { return this.lastUpdateTime; }
            set { this.lastUpdateTime = value; }
        }

        public virtual Guid FileGuid
        {
            get;
            set;
        }

        #endregion
    }
}
