/*
 * Holds static values matching the International Standard Atmosphere sea-level constants, plus a
 * metres-to-feet factor.
 */
using torlaRia.Main.EquipMgr;
using torlaRia.Main.Model;
using torlaRia.Main.Vernier;
using torlaRia.Main.Vernier.SK;
using Microsoft.Win32;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Selbera.Comm.Core;
using Selbera.Comm.Devices;
using Selbera.Core.Data;
using Selbera.Core.Em7;
using Selbera.Domain;
using Selbera.Log;

namespace torlaRia.Main.Instrument
{
    public partial class apcInstrument : Form
    {
        /// <summary>
        /// Sea-level temperature in kelvin (15 °C).
        /// </summary>
        private static double To = 288.15;
        /// <summary>
        /// Temperature lapse rate in kelvin per metre; negative because temperature falls with
        /// height.
        /// </summary>
        private static double L = -0.0065;
        /// <summary>
        /// Sea-level pressure in hectopascals.
        /// </summary>
        private static double Po = 1013.25;
        /// <summary>
        /// Standard-atmosphere pressure exponent.
        /// </summary>
        private static double N = 5.25588;
        /// <summary>
        /// Feet per metre, e.g. 1000 m × 3.28084 = 3280.84 ft.
        /// </summary>
        private static double MToF = 3.28084;
    }
}
