namespace Selbera.Comm.Devices.ATC.Data
{
    // The ATC's own channel enums, written from their callers in ATCBase; the names are the tokens
    // the instrument uses (ElectricityItemType: the PCB family's items plus TEMP/R/V of the channel
    // item reply; CJCType: the cold-junction modes of SENSe:ELECtricity:TCCHannel).

    public enum ElectricityItemType
    {
        None,
        CURRent,
        SWITch,
        RTD,
        TC,
        Volt,
        HART,
        Temp,
        R,
        V
    }

    public enum CJCType
    {
        FIX,
        USER
    }
}
