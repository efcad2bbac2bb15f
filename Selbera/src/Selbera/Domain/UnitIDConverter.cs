using System;
using System.Collections.Generic;
using Selbera.Comm.Data.Common;
using Selbera.Domain.Mechanics;

namespace Selbera.Domain
{
    /// <summary>
    /// The pressure units an instrument accepts, with the code and the text its commands take for each
    /// (UNIT:PRESsure &lt;code&gt;, UNIT:PRESsure1 "&lt;text&gt;"). The code is the unit's numeric code (Unit.ID)
    /// for every model; the _BP and _LLP tables are the units of those APC models (which units each model
    /// refuses is not known, so they hold every pressure unit).
    /// </summary>
    public static class UnitIDConverter
    {
        private static readonly Unit[] PressureUnits = new Unit[]
        {
            PressureUnit.Pa, PressureUnit.kPa, PressureUnit.MPa, PressureUnit.hPa, PressureUnit.bar, PressureUnit.mbar,
            PressureUnit.psi, PressureUnit.kg_cm2, PressureUnit.inH2O, PressureUnit.inH2O_20C, PressureUnit.mmH2O,
            PressureUnit.mmH2O_20C, PressureUnit.inHg, PressureUnit.mmHg
        };

        private static readonly Dictionary<Unit, int> _unitCodeDictionary = new Dictionary<Unit, int>();
        private static readonly Dictionary<Unit, string> _unitStringDictionary = new Dictionary<Unit, string>();

        static UnitIDConverter()
        {
            foreach (Unit u in PressureUnits)
            {
                _unitCodeDictionary[u] = u.ID;
                _unitStringDictionary[u] = u.Name;
            }
        }

        /// <summary>Pressure unit -> its numeric unit code.</summary>
        public static Dictionary<Unit, int> UnitCodeDictionary
        {
            get { return _unitCodeDictionary; }
        }

        public static Dictionary<Unit, int> UnitCodeDictionary_BP
        {
            get { return _unitCodeDictionary; }
        }

        public static Dictionary<Unit, int> UnitCodeDictionary_LLP
        {
            get { return _unitCodeDictionary; }
        }

        /// <summary>The unit table of the model the firmware version names (LLP, BP), else the general one.</summary>
        public static Dictionary<Unit, int> GetDic(iVersion version)
        {
            string prefix = version == null || version.Prefix == null ? string.Empty : version.Prefix.ToUpperInvariant();
            if (prefix.Contains("LLP"))
                return UnitCodeDictionary_LLP;
            if (prefix.Contains("BP"))
                return UnitCodeDictionary_BP;
            return UnitCodeDictionary;
        }

        /// <summary>Pressure unit -> its name as the commands take it.</summary>
        public static Dictionary<Unit, string> UnitStringDictionary
        {
            get { return _unitStringDictionary; }
        }
    }
}
