using System;

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// Open/close state of a switch or valve: 0 close, 1 open, -1 unknown. The other names are the spellings the
    /// device libraries use for the same states.
    /// </summary>
    [Serializable]
    public enum OpenCloseState
    {
        Unknown = -1,
        UnKnow = Unknown,
        Unknow = Unknown,
        unknown = Unknown,
        NONE = Unknown,
        Close = 0,
        Closed = Close,
        Off = Close,
        off = Close,
        Open = 1,
        Opened = Open,
        open = Open,
        On = Open,
        on = Open
    }

    /// <summary>
    /// Online state: 0 offline, 1 online, -1 unknown.
    /// </summary>
    [Serializable]
    public enum OnOFFLineState
    {
        unknown = -1,
        Unknow = unknown,
        Unknwon = unknown,
        未知 = unknown,
        Offline = 0,
        OFFLine = Offline,
        OffLine = Offline,
        Off = Offline,
        NotOnLine = Offline,
        不在线 = Offline,
        Online = 1,
        OnLine = Online,
        On = Online,
        在线 = Online
    }

    /// <summary>
    /// State of the 24 V loop supply: 0 off, 1 on, -1 unknown; 2 overload, 3 device busy.
    /// </summary>
    [Serializable]
    public enum Power24VState
    {
        UnKnown = -1,
        Unknown = UnKnown,
        unknown = UnKnown,
        Off = 0,
        Close = Off,
        On = 1,
        Open = On,
        Normal = On,
        HignPower = 2,
        DeviceBusy = 3
    }

    /// <summary>
    /// Supply of an electrical measurement or of a sensor: inner (the instrument's own) or external.
    /// </summary>
    [Serializable]
    public enum PowerSupplyMode
    {
        UnKnown = -1,
        Inner = 0,
        Internal = Inner,
        External = 1,
        Common = 2,
        IEP = 3,
        HP = 4
    }
}
