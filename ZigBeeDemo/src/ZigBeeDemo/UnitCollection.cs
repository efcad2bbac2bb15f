/*
 * Converts pressure values between named units through a fixed table in which each unit's
 * coefficient is how much of that unit equals 1 kPa. Units are found case-insensitively by name or
 * alias. The same conversion gives how many decimals fit a five-digit display of a range.
 */
using System;
using System.Linq;

namespace ZigBeeDemo
{
    public class UnitCollection
    {
        /// <summary>
        /// kPa has coefficient 1 and is the pivot; Pa has 1000 because 1 kPa equals 1000 Pa.
        /// </summary>
        public static UnitCollection[] Items = new UnitCollection[] 
        { 
            new UnitCollection("Pa","PA","Pa",1000),
            new UnitCollection("kPa","KPA","kPa",1),
            new UnitCollection("MPa","MPA","MPa",0.001),
            new UnitCollection("psi","PSI","psi",0.1450377),
            new UnitCollection("bar","BAR","bar",0.01),
            new UnitCollection("mbar","MBAR","mbar",10),
            new UnitCollection("inHg","INHG","inHg",0.2952998),
            new UnitCollection("mmHg","HG","mmHg",7.500615758),
            new UnitCollection("inH2O","INH2O","inH20",4.01463),
            new UnitCollection("mmH2O","H2O","mmH2O",101.9716213),
            new UnitCollection("kgf/cm2","KGF","kgf/cm2",0.010197),
            new UnitCollection("hPa","HPA","hPa",10),
        };

        public string Name;
        public string Alias;
        public string Official;
        public double Coefficient;

        public UnitCollection(string name, string alias, string official, double coefficient)
        {
            this.Name = name;
            this.Alias = alias;
            this.Official = official;
            this.Coefficient = coefficient;
        }

        public static double Convert(double sourceValue, string sourceUnit, string destUnit)
        {
            int sourceIndex = GetUnitIndex(sourceUnit);
            int destIndex = GetUnitIndex(destUnit);
            // Divides into kPa, then multiplies into the target unit. Example: 2 MPa to kPa is 2 ×
            // (1 / 0.001) × 1 = 2000. An unknown unit gives index -1, and indexing then throws
            // IndexOutOfRangeException.
            return sourceValue * (1 / Items[sourceIndex].Coefficient) * Items[destIndex].Coefficient;
        }

        public static int GetPressureDigits(double rangeUp, double rangeDown, string rangeUnit, string destUnit)
        {
            double rangeMax = Math.Max(Math.Abs(rangeDown), Math.Abs(rangeUp));
            double destPressure = Convert(rangeMax, rangeUnit, destUnit);
            // Counts the characters of the rounded integer part. Example: a 0..1000 kPa range
            // shown in kPa gives "1000", 4 characters, so 1 decimal; 0..100000 gives 6 characters
            // and 0 decimals.
            int digit = (Math.Round(destPressure)).ToString().Length;
            int decimals = 5 - digit;
            return decimals > 0 ? decimals : 0;
        }

        public static int GetUnitIndex(string unit)
        {
            int index = -1;
            for (int i = 0; i < Items.Length; i++)
            {
                // A null unit throws NullReferenceException here; the first matching entry wins.
                if (unit.ToUpper().Equals(Items[i].Name.ToUpper()) || unit.ToUpper().Equals(Items[i].Alias.ToUpper()))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
    }
}
