/*
 * Maps a pressure-type code, given either as its letter or its digit, to PressureType by a linear
 * search of a fixed four-entry table.
 */
using System;
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.HPCTask
{
    public class PressureTypeConverter
    {
        private static PressureTypeDict[] dicts = new PressureTypeDict[]{
            new PressureTypeDict(PressureType.G,"G","0"),
            new PressureTypeDict(PressureType.A,"A","1"),
            new PressureTypeDict(PressureType.D,"D","2"),
            new PressureTypeDict(PressureType.S,"S","3") 
        };

        /// <summary>
        /// For example, "D" and "2" both match the third entry and return PressureType.D.
        /// </summary>
        public static PressureType Convert(string value)
        {
            for (int i = 0; i < dicts.Length; i++)
            {
                // string.Equals compares ordinally and is case-sensitive, so "a" or " A" matches
                // nothing, and a null value throws NullReferenceException.
                if(value.Equals(dicts[i].Name) || value.Equals(dicts[i].Value))
                {
                    return dicts[i].Type;
                }
            }

            // Unmatched input yields the enum's zero value instead of an exception.
            return (PressureType)0;
        }
    }

    class PressureTypeDict
    {
        public PressureType Type;
        public string Name;
        public string Value;

        public PressureTypeDict(PressureType type, string name, string value)
        {
            Type = type;
            Name = name;
            Value = value;
        }
    }
}
