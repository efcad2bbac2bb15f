/*
 * Holds a fixed 5-by-4 table of category labels, one row per measurement group, read by row and
 * column index.
 */
using System.Windows.Markup;
using System.Windows;

namespace torlaRia.Main.Instrument
{
    public class AsCalCategoryText
    {
        /// <summary>
        /// Rows with three categories pad column 3 with "", which callers must treat as no entry.
        /// </summary>
        public static string[,] Categories = new string[5, 4]
        {
              { "RTD Indicators/Recorders", "RTD Transmitters", "RTD Switches/Thermostats","" }
            , { "TC Indicators/Recorders","TC Transmitters","TC Switches/Thermostats","" }
            , { "Delta-Pressure Flowmeters","Instantaneous Flowmeters","Flow Volume Totalizers","Tachometers/Vortex Meters" }
            , { "Loop Indicators","Signal Isolator/Converters","Sensors/Transmitters","Limit Switches/Alarms" }
            , { "Pressure Gauges","Pressure Transmitters","I/P Converters","Pressure Switches" }
        }; 
    }
}
