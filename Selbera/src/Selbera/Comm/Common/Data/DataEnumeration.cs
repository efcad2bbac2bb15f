using System;

namespace Selbera.Comm.Common.Data
{
    /// <summary>
    /// Enumerations of task data.
    /// </summary>
    public static class DataEnumeration
    {
        /// <summary>
        /// Transfer function of a transmitter.
        /// </summary>
        [Serializable]
        public enum TransferFunction
        {
            None = 0,
            Linear = 1,
            Square = 2
        }

        /// <summary>
        /// Which test data a task holds: the task record's code 1 as found only, 2 as left only, 3 both.
        /// The BP task and the console name the same codes in their own words.
        /// </summary>
        [Serializable]
        public enum TestDataType
        {
            None = 0,
            AsFound = 1,
            AsLeft = 2,
            Both = 3,
            UnQualified = AsFound, AsFormerOnly = AsFound, Found = AsFound, Normal = AsFound, NotComplete = AsFound,
            Qualified = AsLeft, AsLeftOnly = AsLeft, Left = AsLeft, Abnormal = AsLeft,
            UnFininsh = Both, OutTolerance = Both, Complete = Both, Experiment = Both
        }
    }
}
