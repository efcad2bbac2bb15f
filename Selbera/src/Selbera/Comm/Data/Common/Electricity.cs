using System;

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// How a current is sourced: 0 the raw value, 1 the value after the instrument's calibration.
    /// </summary>
    [Serializable]
    public enum SourceMode
    {
        ORIGINAL = 0,
        CalAfter = 1
    }

    /// <summary>
    /// The electrical item whose calibration data is written or restored (CALibration:ElECtricity).
    /// </summary>
    [Serializable]
    public enum CalItem
    {
        mA = 0,
        V = 1,
        mV = 2,
        Ohm = 3,
        Source_mA = 4
    }

    /// <summary>
    /// Which calibration data of an electrical item is meant: 0 the manufacturer's, 1 the user's.
    /// </summary>
    [Serializable]
    public enum DataType
    {
        Manufacturer = 0,
        User = 1
    }
}
