/*
 * Declares a check-result enum and a serializable device-model enum; default(CheckStata) is OK,
 * not UnKnown.
 */
using System;

namespace Selbera.Comm.Data.PCB
{
    public enum CheckStata
    {
        OK,
        Fault,
        UnKnown = -1
    }

    [Serializable]
    public enum DeviceModel
    {
        UnKnown = 0
    }
}
