using System;

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// Date format of an instrument's display; the number is the device's code (0, 1, 2).
    /// </summary>
    [Serializable]
    public enum DateFormat
    {
        y_M_d = 0,
        d_M_y = 1,
        M_d_y = 2
    }

    /// <summary>
    /// Backlight level of an instrument's display; the number is the device's level code.
    /// </summary>
    [Serializable]
    public enum BackLightLevel
    {
    }
}
