/*
 * Describes one pressure unit. Name is its lookup key, Coefficient is how many of this unit make
 * one ReferenceUnit, and IsSystemUnit chooses whether conversions use the table or go through
 * ReferenceUnit.
 */
using System;

namespace torlaRia.Main
{
    public class PressureUnit
    {
        public String Name { get; set; }
        public String Alias { get; set; }
        public String OfficialName { get; set; }
        public decimal Coefficient { get; set; }
        public String ReferenceUnit { get; set; }
        public Boolean IsSystemUnit { get; set; }

        public PressureUnit()
        { }
        public PressureUnit(string name, string alias, string officialName, decimal coefficient, string referenceUnitName, bool systemUnit)
        {
            this.Name = name;
            this.Alias = alias;
            this.OfficialName = officialName;
            this.Coefficient = coefficient;
            this.ReferenceUnit = referenceUnitName;
            this.IsSystemUnit = systemUnit;
        }
        /// <summary>
        /// Returns Name, the same string the conversion table keys on after lowercasing.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
