using System;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// 压力单位换算 over PRESUnit.Items; pressures without a unit index are in kPa.
    /// </summary>
    public static class UnitCollection
    {
        public static PRESUnit[] Items
        {
            get { return PRESUnit.Items; }
        }

        /// <summary>
        /// Index of the unit by name or alias, any case; -1 when unknown.
        /// </summary>
        public static int GetUnitIndex(string unit)
        {
            for (int i = 0; i < Items.Length; i++)
            {
                if (string.Equals(unit, Items[i].Name, StringComparison.OrdinalIgnoreCase) || string.Equals(unit, Items[i].Alias, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public static double Convert(double kPa, int destUnitIndex)
        {
            return kPa * Items[destUnitIndex].Coefficient;
        }

        public static double Convert(double value, int sourceUnitIndex, int destUnitIndex)
        {
            return value / Items[sourceUnitIndex].Coefficient * Items[destUnitIndex].Coefficient;
        }

        public static double ConvertToCustome(double kPa, double factor)
        {
            return kPa * factor;
        }

        /// <summary>
        /// Decimals that show the gauge's upper range value in the unit with five digits.
        /// </summary>
        public static int GetPressureDigits(iDPG dpg, int unitIndex)
        {
            return Digits(Convert(dpg.URV, dpg.UnitCollectionIndex, unitIndex));
        }

        public static int GetPressureDigitsWithCustome(iDPG dpg, double factor)
        {
            return Digits(Convert(dpg.URV, dpg.UnitCollectionIndex, 1) * factor);
        }

        private static int Digits(double upper)
        {
            if (upper == 0 || double.IsNaN(upper) || double.IsInfinity(upper))
                return 0;
            return Math.Max(0, Math.Min(5, 4 - (int)Math.Floor(Math.Log10(Math.Abs(upper)))));
        }
    }
}
