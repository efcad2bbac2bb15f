/*
 * Gives each Office version an explicit hexadecimal code, listed from 0x10 down to 0x07, with
 * Unknown as 0.
 */
namespace ZigBeeDemo
{
    /// <summary>
    ///  Office版本插件枚举
    /// </summary>
    public enum OfficeVersion
    {
        Unknown = 0x00,
        Office2016 = 0x10,
        Office2013 = 0x0F,
        Office2010 = 0x0E,
        Office2007 = 0x0C,
        Office2003 = 0x0B,
        OfficeXP = 0x0A,
        Office2000 = 0x09,
        Office97 = 0x08,
        Office95 = 0x07
    }
}
