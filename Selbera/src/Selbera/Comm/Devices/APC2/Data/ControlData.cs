/*
 * Carries one status snapshot of the pressure controller: mode and range settings, pressures from
 * each sensing point, a module-online byte, pump, switch and error bytes, and supply, temperature
 * and current diagnostics. Nearly all members are plain settable properties. The read-only ones
 * decode bits of ModuleState or PumpState, or render ErrorState as text, so they always reflect
 * the raw bytes last stored. Reading them before PumpState or ErrorState is assigned throws.
 */
using System.Linq;
using Selbera.Comm.Data.Common;
using Request = Selbera.Comm.Devices.APC2.Core.Request;
using Response = Selbera.Comm.Devices.APC2.Core.Response;

namespace Selbera.Comm.Devices.APC2.Data
{
    public class ControlData
    {
        public ControlDataModel DataModel
        {
            get;
            set;
        }

        public PressureControlMode PressureControlMode
        {
            get;
            set;
        }

        public ControlRangeModel ControlRangeMode
        {
            get;
            set;
        }

        public float OriginalPressure
        {
            get;
            set;
        }

        public PressureType PressureType
        { 
            get; 
            set; 
        }

        public float RealPressure
        { 
            get; 
            set; 
        }

        public float TargetPressure
        { 
            get;
            set; 
        }

        public float I_Pressure
        { 
            get; 
            set; 
        }

        public float O_Pressure
        {
            get;
            set; 
        }

        public float ExtA_Pressure
        {
            get;
            set; 
        }

        public float ExtB_Pressure
        {
            get;
            set; 
        }

        public float AtmosPressure
        {
            get;
            set; 
        }

        public AtmosPressureRef AtmosPressureRef
        {
            get;
            set;          
        }

        /// <summary>
        /// Kept as the raw byte; the IsOnline properties below each decode one bit of it.
        /// </summary>
        public byte ModuleState
        { 
            get; 
            set; 
        }

        public bool HighModuleIsOnline
        {
            get
            {
                // ModuleState uses one bit per module: 0x01 high, 0x02 low, 0x04 external A, 0x08
                // external B, 0x10 barometric and 0x20 HP booster. For example, 0x13 marks the
                // high, low and barometric modules online and the rest offline.
                return (ModuleState & 0x01) > 0;
            }
        }

        public bool LowModuleIsOnline
        {
            get
            {
                return (ModuleState & 0x02) > 0;
            }
        }

        public bool ExtAModuleIsOnline
        {
            get
            {
                return (ModuleState & 0x04) > 0;
            }
        }

        public bool ExtBModuleIsOnline
        {
            get
            {
                return (ModuleState & 0x08) > 0;
            }
        }

        public bool BarometricModuleIsOnline
        {
            get
            {
                return (ModuleState & 0x10) > 0;
            }
        }

        public bool HPboosterIsOnline
        {
            get
            {
                return (ModuleState & 0x20) > 0;
            }
        }

        public float ControlValue
        {
            get;
            set; 
        }

        public byte[] PumpState
        {
            get; 
            set; 
        }

        public bool isPumpRunning
        {
            get
            {
                // Tests only bit 0x01 of the first pump byte. A null PumpState throws
                // NullReferenceException, and an empty one throws IndexOutOfRangeException.
                return (PumpState[0] & 0x01)>0;
            }
        }

        public byte SwitchValueSet
        {
            get;
            set;
        }

        public byte SwitchState
        { 
            get; 
            set;
        }

        public float SwitchPressureValue { get; set; }

        public byte[] ErrorState
        {
            get;
            set;
        }

        public string ErrorInfo
        {
            get
            {
                // Writes each error byte as two upper-case hex digits joined by hyphens, so {0x01,
                // 0xA0} gives "01-A0" and an empty array gives an empty string. A null ErrorState
                // makes Select throw ArgumentNullException.
                return string.Join("-", ErrorState.Select(b => b.ToString("X2")).ToArray());
            }
        }

        #region 

        /// <summary>
        /// Diagnostic values (per-sensor original pressures, supply voltages, temperatures and
        /// currents) are stored as given, with no conversion or range checks.
        /// </summary>
        public float H_OriginalPressure { get; set; }
        public float L_OriginalPressure { get; set; }
        public float A_OriginalPressure { get; set; }
        public float I_OriginalPressure { get; set; }
        public float O_OriginalPressure { get; set; }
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
        public double N3V3 { get; set; }
        public double T_Pump { get; set; }
        public double T_BMP280 { get; set; }
        public double T_MCU { get; set; }
        public double T_AD { get; set; }
        public double I_Pump { get; set; }
        public double I_IntakeValve { get; set; }
        public double I_BleedValve { get; set; }
        public double I_IntakeSensor { get; set; }
        public double I_BleedSensor { get; set; }

        /// <summary>
        /// Extra raw bytes are kept as received; nothing in this class reads them.
        /// </summary>
        public byte[] ExtralData { get; set; }

        #endregion

        #region 

        /// <summary>
        /// Control-loop values stored as given; IsVent and ControlProcess are raw bytes with no
        /// decoding here.
        /// </summary>
        public float ControlIntegral { get; set; }

        public float ControlVer1 { get; set; }

        public float ControlVer2 { get; set; }

        public byte IsVent { get; set; }

        public ControlRangeModel TargetRangeModel { get; set; }

        public byte ControlProcess { get; set; }

        public float SetPressure { get; set; }

        public float IValueControl { get; set; }

        public float OValueControl { get; set; }

        #endregion
    }
}
