/*
 * Describes a unit of measure by id, name, alias, official text and unit type, together with a
 * customized flag, a reference unit id and a factor. All eight members carry IsRequired, so zero
 * and false values are still written.
 */
using ProtoBuf;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization
{
    [ProtoContract]//序列化属性
    public class DIUnit
    {
        /// <summary>
        /// Two reserved ids are exposed as constants; nothing in this class compares Id against
        /// them.
        /// </summary>
        public const int TextualUnitId = 2000;
        public const int EmptyUnitId = 0xffff;

        private int _Id;
        [ProtoMember(1, IsRequired = true)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _Name;
        [ProtoMember(2, IsRequired = true)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Alias;
        [ProtoMember(3, IsRequired = true)]
        public string Alias
        {
            get { return _Alias; }
            set { _Alias = value; }
        }

        private string _Official;
        [ProtoMember(4, IsRequired = true)]
        public string Official
        {
            get { return _Official; }
            set { _Official = value; }
        }

        private DIUnitType _UnitType;

        [ProtoMember(5, IsRequired = true)]
        public DIUnitType UnitType
        {
            get { return _UnitType; }
            set { _UnitType = value; }
        }

        private bool _IsCustomized = false;
        [ProtoMember(6, IsRequired = true)]
        public bool IsCustomized
        {
            get { return _IsCustomized; }
            set { _IsCustomized = value; }
        }

        private int _ReferenceUnitId = 0;
        [ProtoMember(7, IsRequired = true)]
        public int ReferenceUnitId
        {
            get { return _ReferenceUnitId; }
            set { _ReferenceUnitId = value; }
        }

        /// <summary>
        /// Factor and ReferenceUnitId default to 0.0 and 0; no conversion using them happens in
        /// this class.
        /// </summary>
        private double _Factor = 0.0;
        [ProtoMember(8, IsRequired = true)]
        public double Factor
        {
            get { return _Factor; }
            set { _Factor = value; }
        }

        public DIUnit()
        {

        }

        public DIUnit(int id, string name, string alias, string official, DIUnitType unitType, bool isCustomized, int refUnitId, double refFactor)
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
        /// Chains to the full constructor with false, 0 and 0.0, so those three members match a
        /// parameterless instance.
        /// </summary>
        public DIUnit(int id, string name, string alias, string official, DIUnitType unitType)
            : this(id, name, alias, official, unitType, false, 0, 0.0)
        {

        }
    }
}
