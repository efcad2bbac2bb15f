using System;
using System.Linq;

namespace CST9000.Base.Machine
{
    /// <summary>
    /// A pressure unit: the code the gauges send (e.g. "H2O"), the label shown (e.g. "mmH2O") and how many of
    /// it make one kPa. Parse accepts the code or the label, in any case.
    /// </summary>
    public class PressureUnit
    {
        public static readonly PressureUnit[] Units = new PressureUnit[]
        {
            new PressureUnit("Pa", "Pa", 1000),
            new PressureUnit("kPa", "kPa", 1),
            new PressureUnit("MPa", "MPa", 0.001),
            new PressureUnit("hPa", "hPa", 10),
            new PressureUnit("psi", "psi", 0.1450377),
            new PressureUnit("bar", "bar", 0.01),
            new PressureUnit("mbar", "mbar", 10),
            new PressureUnit("inHg", "inHg", 0.2952998),
            new PressureUnit("Hg", "mmHg", 7.500615758),
            new PressureUnit("inH2O", "inH2O", 4.01463),
            new PressureUnit("H2O", "mmH2O", 101.9716213),
            new PressureUnit("kgf", "kgf/cm2", 0.0101972),
            new PressureUnit("OZF", "ozf/in2", 2.320603),
            new PressureUnit("INH2O20C", "inH2O 20°C", 4.021858),
            new PressureUnit("INH2O60F", "inH2O 60°F", 4.018596),
            new PressureUnit("H2O20C", "mmH2O 20°C", 102.1552),
            new PressureUnit("H2O15C", "mmH2O 15°C", 102.0637),
            new PressureUnit("FTH2O60F", "ftH2O 60°F", 0.3348830),
            new PressureUnit("FTH2O4C", "ftH2O 4°C", 0.3345627),
        };

        public PressureUnit(string code, string symbol, double perKPa)
        {
            Code = code;
            Symbol = symbol;
            PerKPa = perKPa;
        }

        public string Code { get; private set; }

        public string Symbol { get; private set; }

        /// <summary>
        /// The value of 1 kPa in this unit; NaN for a unit that is not known.
        /// </summary>
        public double PerKPa { get; private set; }

        public bool IsKnown
        {
            get { return !double.IsNaN(PerKPa); }
        }

        /// <summary>
        /// The unit of that code or label; an unknown text gives a unit that shows the text and converts nothing.
        /// </summary>
        public static PressureUnit Parse(string unit)
        {
            string text = (unit ?? string.Empty).Replace(" ", string.Empty);
            PressureUnit found = Units.FirstOrDefault(u => string.Equals(u.Code, text, StringComparison.OrdinalIgnoreCase)
                || string.Equals(u.Symbol.Replace(" ", string.Empty), text, StringComparison.OrdinalIgnoreCase));
            return found ?? new PressureUnit(unit ?? string.Empty, unit ?? string.Empty, double.NaN);
        }

        public override string ToString()
        {
            return Symbol;
        }
    }
}
