using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// Model of an HPC, from the prefix of its controller firmware version.
    /// </summary>
    [Serializable]
    public enum DeviceModel
    {
        UnKnown = 0,
        LLP = 1,
        DP = 2,
        MP = 3
    }

    /// <summary>
    /// Kind of an external pressure module, from its version text.
    /// </summary>
    [Serializable]
    public enum PressureModuleType
    {
        UnKnown = 0,
        CDP = 1,
        DPS100 = 3,
        DPSEX = 4
    }

    /// <summary>
    /// What the HPC's electrical side measures.
    /// </summary>
    [Serializable]
    public enum MeasureItem
    {
        UnKnown = -1,
        mA = 0,
        V = 1,
        Switch = 2,
        PNPSwitch = 3,
        NPNSwitch = 4
    }

    /// <summary>
    /// What the HPC's electrical side sources.
    /// </summary>
    [Serializable]
    public enum SourceItem
    {
        UnKnown = -1,
        mA = 0
    }

    /// <summary>
    /// Display languages of the HPC; the name with '_' turned into '-' is the device's language code.
    /// </summary>
    [Serializable]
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
}
