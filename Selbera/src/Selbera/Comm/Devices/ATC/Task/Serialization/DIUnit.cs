using System;
using Newtonsoft.Json;
using Selbera.Comm.Devices.ATC.Task.Types;
using ProtoBuf;

namespace Selbera.Comm.Devices.ATC.Task.Serialization
{
    /// <summary>
    /// Unit definition stored with protobuf-net; field numbers 1 to 8 must stay stable.
    /// </summary>
    [ProtoContract]
    public class DIUnit
    {        
        /// <summary>
        /// Id value set aside for a unit given only as text.
        /// </summary>
        public const int TextualUnitId = 2000;  

        /// <summary>
        /// The empty unit, which indicate no units.
        /// </summary>
        public const int EmptyUnitId = 65535;

        [ProtoMember(1, IsRequired = true)]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }
        private int _Id;

        [ProtoMember(2, IsRequired = true)]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        private string _Name;

        /// <summary>
        /// Gets or sets the name of the alias.
        /// </summary>
        /// <value>
        /// The name of the alias.
        /// </value>
        [ProtoMember(3, IsRequired = true)]
        public string Alias
        {
            get
            {
                return _Alias;
            }
            set
            {
                _Alias = value;
            }
        }
        private string _Alias;

        /// <summary>
        /// Gets or sets the name of the official.
        /// </summary>
        /// <value>
        /// The name of the official.
        /// </value>
        [ProtoMember(4, IsRequired = true)]
        public string Official
        {
            get
            {
                return _Official;
            }
            set
            {
                _Official = value;
            }
        }
        private string _Official;
        /// <summary>
        /// Gets or sets the type of the unit.
        /// </summary>
        /// <value>
        /// The type of the unit.
        /// </value>
        [ProtoMember(5, IsRequired = true)]
        public DIUnitType UnitType
        {
            get
            {
                return _UnitType;
            }
            set
            {
                _UnitType = value;
            }
        }
        private DIUnitType _UnitType;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is customized.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is customized; otherwise, <c>false</c>.
        /// </value>
        [ProtoMember(6, IsRequired = true)]
        public Boolean IsCustomized
        {
            get
            {
                return _IsCustomized;
            }
            set
            {
                _IsCustomized = value;
            }
        }
        private Boolean _IsCustomized = false;

        /// <summary>
        /// Gets or sets the refer unit id.
        /// </summary>
        /// <value>
        /// The refer unit id.
        /// </value>
        [ProtoMember(7, IsRequired = true)]
        public int ReferenceUnitId
        {
            get
            {
                return _ReferenceUnitId;
            }
            set
            {
                _ReferenceUnitId = value;
            }
        }
        /// <summary>
        /// A zero ReferenceUnitId and zero Factor mean the unit is not derived from another one;
        /// the five-argument constructor passes exactly these values.
        /// </summary>
        private int _ReferenceUnitId = 0;

        /// <summary>
        /// Gets or sets the refer factor.
        /// </summary>
        /// <value>
        /// The refer factor.
        /// </value>
        [ProtoMember(8, IsRequired = true)]
        public double Factor
        {
            get
            {
                return _Factor;
            }
            set
            {
                _Factor = value;
            }
        }
        /// <summary>
        /// Factor relates this unit to ReferenceUnitId; with the default of 0 it must not be used
        /// to convert values.
        /// </summary>
        private double _Factor = 0.0;

        public DIUnit()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DIUnit"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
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
        /// Initializes a new instance of the <see cref="DIUnit"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="alias">The alias.</param>
        /// <param name="official">The official.</param>
        public DIUnit(int id, string name, string alias, string official, DIUnitType unitType)
            : this(id, name, alias, official, unitType, false, 0, 0.0)
        {
        }
    }
}
