using System;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The HPC's own enumerations and small records, written from their callers in 003. They are nested so
    /// that they stay apart from the same-named types of the other families (PCB.Data, APC2.Data, ...).
    /// </summary>
    public partial class HPCBase
    {

        /// <summary>Sent by name.</summary>
        public enum SystemThemeModel
        {
            Unknow = 0,
            Dark,
            Light
        }

        public enum SearchState
        {
            Start,
            Stop,
            Zero
        }

        /// <summary>Sent as its number.</summary>
        public enum PumpTestItem
        {
            Positive = 0, Negative, PositiveAndNegative, Stop
        }

        /// <summary>Sent as its number.</summary>
        public enum FunctionType
        {
            ALL,
            HART,
            TASK,
            ELECTRIC,
            WLAN,
            BLE
        }

        public enum FileWriteType
        {
            APPend,
            TRUNcate
        }

        /// <summary>The fields of a task display template (byte index).</summary>
        public enum DIFieldValueType
        {
            MeasurePressureValue = 1,
            MAX_Count = 41
        }

        /// <summary>How a template field is shown (byte value).</summary>
        public enum SuitableDisplayOptions
        {
            UNDEF = 0
        }

        /// <summary>Template options of the dossier; the header-pressure option is never written back.</summary>
        public enum DossierDisplayOptions
        {
            段头压力选项 = 0xFF
        }

        public class DIPSDispData
        {
            public DIFieldValueType DispIndex { get; set; }
            public SuitableDisplayOptions DispFormat { get; set; }
            /// <summary>The field position of the display template (display-mode reply).</summary>
            public uint DifPos { get; set; }
            /// <summary>The option shown at that position.</summary>
            public byte DisplaySelect { get; set; }
        }

        /// <summary>The self-tuning state: set-point and the inlet/outlet valve values.</summary>
        public class SelfTuningMessage
        {
            public double SetPoint { get; set; }
            public double InValveValue { get; set; }
            public double OutValveValue { get; set; }
        }
    }
}
