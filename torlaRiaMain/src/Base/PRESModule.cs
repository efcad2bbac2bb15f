/*
 * Holds alias and name pairs and maps a module string to its canonical name. Replace checks each
 * entry in Items order and returns the Name of the first entry whose Name or Alias matches;
 * otherwise it returns the input unchanged.
 */
using System;

namespace torlaRia.Main.Base
{
    public class PRESModule
    {
        public PRESModule(string alias,string name)
        {
            Alias = alias;
            Name = name;
        }
        public string Alias;
        public string Name;
        public static string Replace(string value)
        {
            for (int i= 0; i < Items.Length; i++)
            {
                // The comparison ignores case by upper-casing both sides, so "hpm" gives
                // "Module(High)". A null value throws here.
                if (value.ToUpper().Equals(Items[i].Name.ToUpper())
                    || value.ToUpper().Equals(Items[i].Alias.ToUpper()))
                {
                    return Items[i].Name;
                }
            }
            return value;
        }
        public static PRESModule[] Items = new PRESModule[]{
             new PRESModule("LPM","Module(Low)"),
             new PRESModule("HPM","Module(High)")
        };
    }
}
