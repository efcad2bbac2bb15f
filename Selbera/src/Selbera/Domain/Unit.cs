using System;
using System.Collections.Generic;
using System.Globalization;

namespace Selbera.Domain
{
    /// <summary>
    /// A unit of measure. The ID is the numeric unit code the instruments send (1001 °C, 1133 kPa, 1211 mA, ...;
    /// 32767 unknown). Each unit converts to the base unit of its kind by Base = Value * Factor + Offset
    /// (Pa for pressure, K for temperature, A, V, Ω).
    /// </summary>
    [Serializable]
    public class Unit
    {
        private static readonly List<Unit> _units = new List<Unit>();

        public static readonly Unit unknown = new Unit(32767, "unknown", "", "", 1, 0);
        public static readonly Unit None = new Unit(0, "None", "", "", 1, 0);
        public static readonly Unit RelativeHumidity = new Unit(1375, "%RH", "%RH", "%RH", 1, 0);

        private readonly int _id;
        private readonly string _name;
        private readonly string _symbol;
        private readonly string _kind;
        private readonly double _factor;
        private readonly double _offset;
        private readonly string[] _aliases;

        protected Unit(int id, string name, string symbol, string kind, double factor, double offset, params string[] aliases)
        {
            _id = id;
            _name = name;
            _symbol = symbol;
            _kind = kind;
            _factor = factor;
            _offset = offset;
            _aliases = aliases;
            lock (_units)
            {
                _units.Add(this);
            }
        }

        /// <summary>单位编码</summary>
        public int ID { get { return _id; } }

        /// <summary>The unit code as a number (the same as ID).</summary>
        public int Value { get { return _id; } }

        /// <summary>The unit code as invariant text, as it goes into a command.</summary>
        public string StringId { get { return _id.ToString(CultureInfo.InvariantCulture); } }

        public string Name { get { return _name; } }

        public string Symbol { get { return _symbol; } }

        public string Display { get { return _symbol; } }

        public string Desc { get { return _name; } }

        /// <summary>The kind of quantity ("Pressure", "Temperature", ...); empty for unknown and None.</summary>
        public string Kind { get { return _kind; } }

        public double Factor { get { return _factor; } }

        public double Offset { get { return _offset; } }

        public bool IsValid { get { return !string.IsNullOrEmpty(_kind); } }

        /// <summary>True for unknown and None (no kind of quantity).</summary>
        public bool IsEmpty()
        {
            return !IsValid;
        }

        public static Unit Parse(int id)
        {
            EnsureLoaded();
            lock (_units)
            {
                foreach (Unit u in _units)
                {
                    if (u._id == id)
                        return u;
                }
            }
            return unknown;
        }

        /// <summary>By name, symbol or alias (exact first, then ignoring case), else by numeric code; unknown when none fits.</summary>
        public static Unit Parse(string text)
        {
            return ParseOfKind(text, null);
        }

        public static bool TryParse(string text, out Unit unit)
        {
            unit = Parse(text);
            return unit != unknown;
        }

        protected static Unit ParseOfKind(string text, string kind)
        {
            EnsureLoaded();
            if (text == null)
                return unknown;
            string s = text.Trim();
            if (s.Length == 0)
                return kind == null ? None : unknown;
            List<Unit> units;
            lock (_units)
            {
                units = new List<Unit>(_units);
            }
            foreach (StringComparison comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                foreach (Unit u in units)
                {
                    if (kind != null && u._kind != kind)
                        continue;
                    if (string.Equals(u._name, s, comparison) || (u._symbol.Length > 0 && string.Equals(u._symbol, s, comparison)))
                        return u;
                    foreach (string alias in u._aliases)
                    {
                        if (string.Equals(alias, s, comparison))
                            return u;
                    }
                }
            }
            int id;
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                Unit u = Parse(id);
                if (kind == null || u._kind == kind)
                    return u;
            }
            return unknown;
        }

        /// <summary>
        /// Reads "value" or "value,unit" / "value unit" (invariant culture) of a quantity of the given kind; without a
        /// unit the value is in defaultUnit. False when the number does not parse or the unit is not of that kind.
        /// </summary>
        internal static bool TryParseQuantity(string text, Unit defaultUnit, string kind, out double value, out Unit unit)
        {
            value = 0;
            unit = defaultUnit;
            if (string.IsNullOrEmpty(text))
                return false;
            string[] parts = text.Trim().Split(new[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return false;
            if (parts.Length > 1)
            {
                unit = ParseOfKind(parts[1], kind);
                if (unit == unknown)
                    return false;
            }
            return true;
        }

        /// <summary>The unit holders register their units when first touched; Parse must see them all.</summary>
        private static void EnsureLoaded()
        {
            if (_loaded)
                return;
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Mechanics.PressureUnit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Thermology.TemperatureUnit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Electricity.CurrentUnit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Electricity.VoltageUnit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Electricity.ResistanceUnit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Percent.PercentUnit).TypeHandle);
            _loaded = true;
        }

        private static volatile bool _loaded;

        /// <summary>Whether the two units measure the same kind of quantity, so a value converts between them.</summary>
        public bool IsConvertibleTo(Unit other)
        {
            return other != null && IsValid && _kind == other._kind;
        }

        public override bool Equals(object obj)
        {
            Unit other = obj as Unit;
            return !ReferenceEquals(other, null) && other._id == _id;
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public static bool operator ==(Unit a, Unit b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            return a._id == b._id;
        }

        public static bool operator !=(Unit a, Unit b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return _symbol;
        }
    }
}
