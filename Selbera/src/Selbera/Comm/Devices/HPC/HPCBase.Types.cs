using System;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The HPC's own enumerations and small records, written from their callers in 003. They are nested so
    /// that the HPC's values (e.g. DeviceModel.DP, MeasureItem.NPNSwitch) stay apart from the same-named
    /// types of the other families.
    /// </summary>
    public partial class HPCBase
    {
        public enum DeviceModel
        {
            UnKnown = -1,
            LLP = 1,
            DP = 2,
            MP = 3
        }

        public enum MeasureItem
        {
            mA,
            V,
            Switch,
            PNPSwitch,
            NPNSwitch
        }

        public enum SourceItem
        {
            mA
        }

        /// <summary>Sent by name with '_' as '-'.</summary>
        public enum MachineLanguages
        {
            Un_Know = 0,
            zh_CN = 1,
            en_US = 2,
            de_DE = 3,
            fr_FR = 4,
            es_ES = 5,
            pt_PT = 6,
            it_IT = 7,
            ja_JP = 8,
            en_JM = 9,
            es_EC = 10
        }

        /// <summary>The languages of the older 810A firmware; sent by name with '_' as '-'.</summary>
        public enum MachineLanguages810A
        {
            zh_CN = 1,
            en_US = 2
        }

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

        public enum TestState
        {
            UnKnown,
            InProgress,
            Completed,
            Exception
        }

        public enum P27DeviceType
        {
            Unknow,
            P27A,
            P27B
        }

        /// <summary>The display test pattern, sent as its number.</summary>
        public enum DisplayTest
        {
            Screen = 1
        }

        /// <summary>Sent by name.</summary>
        public enum PressureRateType
        {
            Slow,
            Normal,
            Fast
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
