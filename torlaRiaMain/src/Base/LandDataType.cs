/*
 * Serializable enum whose members run from 0 to 6, with Task set apart at 16.
 */
using System;

namespace torlaRia.Main.Base
{
    [Serializable]
    public enum LandDataType
    {
        Unknown = 0,
        DataLogger = 1,
        LeakTest = 2,
        Snapshot = 3,
        PSVTest = 4,
        ATTTest = 5,
        QuickTest = 6,
        Task = 16
    }
}
