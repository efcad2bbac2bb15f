/*
 * Turns a numeric unit code into display text by casting it to ADT22XUnit and taking the enum
 * name, with three names swapped for symbol forms; a code that has no enum member comes back as
 * its digits.
 */
using System.Windows;
using System.Windows.Controls;

namespace torlaRia.Main.Instrument
{
    public static class CommonMethod
    {
        /// <summary>
        /// 单位转换
        /// </summary>
        public static string ConvertUnit(int unitCode)
        {
            string unitName = ((ADT22XUnit)unitCode).ToString();
            switch (unitName)
            {
                case "kgf":
                    unitName = "kgf/cm2";
                    break;
                case "C":
                    unitName = "℃";
                    break;
                case "F":
                    unitName = "℉";
                    break;
            }
            return unitName;
        }
    }
}
