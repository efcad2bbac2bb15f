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
        /// Which test data a task holds (as found, as left, both) or how its test ended.
        /// </summary>
        [Serializable]
        public enum TestDataType
        {
            None = 0,
            AsFound = 1,
            AsLeft = 2,
            Both = 3,
            UnQualified = 4,
            Qualified = 5,
            UnFininsh = 6
        }
    }
}
