/*
 * Holds one reading of the controller's electrical and thermal diagnostics as doubles: supply
 * voltages, pump and valve or sensor currents, valve voltages and three temperatures. It repeats
 * the matching diagnostic fields of ControlData and adds A3V and the two valve voltages; nothing
 * here converts between the two classes.
 */
using System;

namespace Selbera.Comm.Devices.APC2.Data
{
    /// <summary>
    /// Marked for runtime serialization; every member is a public double auto-property.
    /// </summary>
    [Serializable()]
    public class ElectricControllerInfo
    {
        #region 

        /// <summary>
        /// 24V
        /// </summary>
        public double P24V { get; set; }
        /// <summary>
        /// 12V
        /// </summary>
        public double P12V { get; set; }
        /// <summary>
        /// +7V
        /// </summary>
        public double P7V { get; set; }        
        public double IM7V { get; set; }
        public double OM7V { get; set; }
        /// <summary>
        /// +3.3V
        /// </summary>
        public double D3_3V { get; set; }
        /// <summary>
        /// +3V
        /// </summary>
        public double A3V { get; set; }
        public double N3V3 { get; set; }

        public double T_Pump { get; set; }
        public double I_Pump { get; set; }
        public double I_IntakeValve { get; set; }
        public double I_BleedValve { get; set; }
        public double I_IntakeSensor { get; set; }
        public double I_BleedSensor { get; set; }
        public double V_IntakeValve { get; set; }
        public double V_BleedValve { get; set; }

        public double T_BMP280 { get; set; }
        public double T_MCU { get; set; }
        public double T_AD { get; set; }

        #endregion
    }
}
