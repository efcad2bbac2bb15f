/*
 * Holds the settings of one measurement channel (name, calibration flag, decimal places for input
 * and output readings, index, unit-under-test type and pressure unit) and formats readings for
 * display. The PressureUnit setter turns whatever spelling the caller passes into the canonical
 * Name of a matching PRESUnit entry.
 */
using System;

using System.Windows.Forms;

using Selbera.Domain.BusinessObject.UnitPressure;

using torlaRia.Properties;

using Aspose.Cells;

namespace torlaRia.Main.Instrument.Tasking.iAPC
{
    public class Tapc
    {
        #region Private Members
        /// <summary>
        /// Returned by ToString in place of a number when the value is NaN.
        /// </summary>
        public const string OVERFLOW = "-----";

        //依序如下
        private string aName;
        private bool aCalibrated;
        private int inputDecimals;
        private int outputDecimals;
        private int index;
        private UUTType uutType;
        private string aPressureUnit;
        #endregion

        #region Public Members
        /// <summary>
        /// Builds a fixed-point format string from decimals, so value 1.23456 with decimals 3 gives
        /// "1.235"; NaN returns OVERFLOW before any formatting.
        /// </summary>
        public string ToString(double value, int decimals)
        {
            if (double.IsNaN(value))
                return OVERFLOW;

            return string.Format("{0:F" + decimals.ToString() + "}", value);
        }

        public string Name
        {
            get { return aName; }
            set { aName = value; }
        }

        public bool Calibrated
        {
            get { return aCalibrated; }
            set { aCalibrated = value; }
        }

        public int InputDecimals
        {
            get { return inputDecimals; }
            set { inputDecimals = value; }
        }

        public int OutputDecimals
        {
            get { return outputDecimals; }
            set { outputDecimals = value; }
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public UUTType UType
        {
            get { return uutType; }
            set { uutType = value; }
        }

        public string PressureUnit
        {
            get { return aPressureUnit; }
            set
            {
                // Cleared first so that an unmatched value leaves the unit empty instead of
                // keeping the previous one.
                aPressureUnit = string.Empty;

                for (int i = 0; i < PRESUnit.Items.Length; i++)
                {
                    // Compares case-insensitively against the alias, name and official spelling,
                    // and the first matching item wins. Its Name is stored, so the getter returns
                    // the canonical name rather than the form that was passed in.
                    if (PRESUnit.Items[i].Alias.Equals(value, StringComparison.OrdinalIgnoreCase)
                        || PRESUnit.Items[i].Name.Equals(value, StringComparison.OrdinalIgnoreCase)
                        || PRESUnit.Items[i].Official.Equals(value, StringComparison.OrdinalIgnoreCase))
                    {
                        aPressureUnit = PRESUnit.Items[i].Name;
                        break;
                    }
                }
            }
        }
        #endregion
    }
}
