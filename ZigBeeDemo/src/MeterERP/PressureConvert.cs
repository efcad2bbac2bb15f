using CST9000.Base.Machine;

namespace MeterERP
{
    /// <summary>
    /// Pressure unit names and conversion between units.
    /// </summary>
    public class PressureConvert
    {
        /// <summary>
        /// The gauge's unit code in its usual spelling ("KPA" gives "kPa", "h2o" gives "H2O"); an unknown unit
        /// gives an empty string.
        /// </summary>
        public static string FormatUnit(string unit)
        {
            PressureUnit u = PressureUnit.Parse(unit);
            return u.IsKnown ? u.Code : string.Empty;
        }

        /// <summary>
        /// Converts a value between two units (codes or labels); when either unit is unknown the value is
        /// returned as it is.
        /// </summary>
        public static double TransferUnitByString(double value, string fromUnit, string toUnit)
        {
            PressureUnit from = PressureUnit.Parse(fromUnit);
            PressureUnit to = PressureUnit.Parse(toUnit);
            if (!from.IsKnown || !to.IsKnown)
            {
                return value;
            }
            return value / from.PerKPa * to.PerKPa;
        }
    }
}
