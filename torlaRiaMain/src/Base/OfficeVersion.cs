/*
 * Releases keyed by the major number that OfficeVersionHelper reads from the registry, with
 * Unknown at 0 and no member at 13.
 */
namespace torlaRia.Main.Base
{
    public enum OfficeVersion
    {
        Unknown = 0,
        Office2016 = 16,
        Office2013 = 15,
        Office2010 = 14,
        Office2007 = 12,
        Office2003 = 11,
        OfficeXP = 10,
        Office2000 = 9,
        Office97 = 8,
        Office95 = 7
    }
}
