/*
 * Describes a physical unit with an integer Id, three name strings, a unit type, and an optional
 * link to a reference unit with a conversion factor, serialized with protobuf-net tags 1 to 8. The
 * full constructor sets every member, and the short one chains to it with not customized,
 * reference id 0 and factor 0.
 */
using System.Runtime.Serialization.Formatters.Binary;
using Selbera.Comm.Devices.APC2.Task.Types;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    [ProtoContract]
    public class DIUnit
    {
        public const int TextualUnitId = 2000;
        public const int EmptyUnitId = 65535;

        #region 字段

        private int _Id;
        [ProtoMember(1)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _Name;
        [ProtoMember(2)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Alias;
        [ProtoMember(3)]
        public string Alias
        {
            get { return _Alias; }
            set { _Alias = value; }
        }

        private string _Official;
        [ProtoMember(4)]
        public string Official
        {
            get { return _Official; }
            set { _Official = value; }
        }

        private DIUnitType _UnitType;
        [ProtoMember(5)]
        public DIUnitType UnitType
        {
            get { return _UnitType; }
            set { _UnitType = value; }
        }

        /// <summary>
        /// These initializers equal the CLR defaults, so the empty constructor and the
        /// five-argument constructor both leave IsCustomized false, ReferenceUnitId 0 and Factor 0.
        /// </summary>
        private bool _IsCustomized = false;
        [ProtoMember(6)]
        public bool IsCustomized
        {
            get { return _IsCustomized; }
            set { _IsCustomized = value; }
        }

        private int _ReferenceUnitId = 0;
        [ProtoMember(7)]
        public int ReferenceUnitId
        {
            get { return _ReferenceUnitId; }
            set { _ReferenceUnitId = value; }
        }

        private double _Factor = 0D;
        /// <summary>
        /// Factor is only stored; no conversion with it happens in this class.
        /// </summary>
        [ProtoMember(8)]
        public double Factor
        {
            get { return _Factor; }
            set { _Factor = value; }
        }

        #endregion

        #region 构造函数

        public DIUnit() { }

        public DIUnit(int id, string name, string alias, string official, DIUnitType unitType,
            bool isCustomized, int refUnitId, double refFactor)
        {
            this.Id = id;
            this.Name = name;
            this.Alias = alias;
            this.Official = official;
            this.UnitType = unitType;
            this.IsCustomized = isCustomized;
            this.ReferenceUnitId = refUnitId;
            this.Factor = refFactor;
        }

        /// <summary>
        /// Chains to the full constructor so all assignments happen in one place.
        /// </summary>
        public DIUnit(int id, string name, string alias, string official, DIUnitType unitType)
            : this(id, name, alias, official, unitType, false, 0, 0) { }

        #endregion

    }
}
